/* Stand-in for the Simple Android Notifications plugin: a scheduled notification fills its NotificationParams and prints them. */
using System;
using UnityEngine;

namespace Assets.SimpleAndroidNotifications
{
	public enum NotificationIcon { Bell, Event }

	public static class NotificationManager
	{
		static int lastId;

		public static void CancelAll() { Console.WriteLine("[notify] cancel all"); }

		/// <summary>
		/// Nothing is scheduled here, unlike the real plugin, which posts an Android notification
		/// after the delay.
		/// </summary>
		public static int SendWithAppIcon(TimeSpan delay, string title, string message, Color smallIconColor, NotificationIcon smallIcon = NotificationIcon.Bell)
		{
			var p = new NotificationParams
			{
				Id = ++lastId,
				Delay = delay,
				Title = title,
				Message = message,
				Ticker = message,
				SmallIcon = smallIcon,
				SmallIconColor = smallIconColor,
				LargeIcon = "app_icon"
			};
			Console.WriteLine("[notify] #" + p.Id + " in " + p.Delay + ": " + p.Title + " | " + p.Message + " | " + p.SmallIcon);
			return p.Id;
		}
	}
}

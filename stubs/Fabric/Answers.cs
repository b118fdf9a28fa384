/* Stand-in for the Fabric Answers analytics SDK: each logged event prints a line. */
using System;
using System.Collections.Generic;

namespace Fabric.Answers
{
	public static class Answers
	{
		public static void LogContentView(string contentName, string contentType = null, string contentId = null, Dictionary<string, object> customAttributes = null)
		{
			Console.WriteLine("[analytics] answers content view " + contentName + " / " + contentType + " / " + contentId);
		}

		public static void LogCustom(string eventName, Dictionary<string, object> customAttributes = null)
		{
			Console.WriteLine("[analytics] answers custom " + eventName);
		}

		public static void LogLevelStart(string level, Dictionary<string, object> customAttributes = null)
		{
			Console.WriteLine("[analytics] answers level start " + level);
		}

		/// <summary>
		/// Score, success and attributes are ignored here, while the real SDK records them with the
		/// event.
		/// </summary>
		public static void LogLevelEnd(string level, double? score = null, bool? success = null, Dictionary<string, object> customAttributes = null)
		{
			Console.WriteLine("[analytics] answers level end " + level);
		}
	}
}

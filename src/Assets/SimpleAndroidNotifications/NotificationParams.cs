/*
 * Holds one Android notification's settings: id and delay, its texts, icons and tint, plus sound,
 * vibration and light switches, which default to on.
 */
using System;

namespace Assets.SimpleAndroidNotifications
{
    public class NotificationParams {
        public int Id;
        public TimeSpan Delay;

        public string Title;
        public string Message;
        public string Ticker;
        
        public NotificationIcon SmallIcon;
        public UnityEngine.Color SmallIconColor;
        public string LargeIcon;

        public bool Sound = true;
        public bool Vibrate = true;
        public bool Light = true;
    }
}

// Stand-in for the device's local push-notification service: not rebuilt; nothing is shown.
// Scheduled notifications are kept in a list, so a test can read them, and logged.
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;

namespace DeviceNotifications
{
    public class ScheduledNotification
    {
        public DateTime time;
        public string title;
        public string text;
    }

    public static class LocalNotifications
    {
        private static readonly List<ScheduledNotification> scheduled = new List<ScheduledNotification>();

        public static ReadOnlyCollection<ScheduledNotification> Scheduled { get { return scheduled.AsReadOnly(); } }

        public static void Initialize() { }

        public static void Schedule(DateTime time, string title, string text)
        {
            scheduled.Add(new ScheduledNotification { time = time, title = title, text = text });
            UnityEngine.Debug.Log("Notification scheduled: " + time.ToString("yyyy-MM-dd HH:mm:ss") + " " + title);
        }

        public static void CancelAll()
        {
            scheduled.Clear();
            UnityEngine.Debug.Log("Notifications cancelled");
        }
    }
}

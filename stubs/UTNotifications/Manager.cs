// Stands in for the UTNotifications plugin (device notifications): nothing is shown; the
// manager keeps what it was asked to schedule, by notification id, and logs each request.
using System;
using System.Collections.Generic;

namespace UTNotifications
{
	public class Manager
	{
		public class ScheduledNotification
		{
			public DateTime due;
			public string title;
			public string text;
		}

		static readonly Manager instance = new Manager();

		public static Manager Instance
		{
			get { return instance; }
		}

		public readonly Dictionary<int, ScheduledNotification> Scheduled = new Dictionary<int, ScheduledNotification>();

		public bool Initialize(bool willHandleReceivedNotifications, int startId, bool incrementalId)
		{
			return true;
		}

		public void ScheduleNotification(int triggerInSeconds, string title, string text, int id, IDictionary<string, string> userData, string notificationProfile, int badgeNumber)
		{
			Scheduled[id] = new ScheduledNotification { due = DateTime.Now.AddSeconds(triggerInSeconds), title = title, text = text };
			UnityEngine.Debug.Log("Notification " + id + " scheduled in " + triggerInSeconds + " s: " + title + ": " + text);
		}

		public void CancelNotification(int id)
		{
			Scheduled.Remove(id);
			UnityEngine.Debug.Log("Notification " + id + " cancelled");
		}
	}
}

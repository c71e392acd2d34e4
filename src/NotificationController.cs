/*
 * Schedules and cancels local notifications through the UTNotifications manager, using fixed
 * integer ids. InitialiseNotificationsPlugin must run first, because it sets the shared instance
 * every other method uses. On the run when the stored flag is unset, it also schedules the
 * free-pack reminders. Each scheduling method cancels its own ids before adding, so repeated calls
 * replace the pending reminders rather than stacking them.
 */
using System;
using UnityEngine;

public static class NotificationController
{
	/// <summary>
	/// Stays null until InitialiseNotificationsPlugin runs.
	/// </summary>
	private static UTNotifications.Manager instance;
	
	/// <summary>
	/// Free-pack ids are 1–3 and next-match ids are 101–104. Cancelling one group's ids leaves the
	/// other group's reminders pending.
	/// </summary>
	public const int TYPE_FREE_PACK_4_HOURS = 1;
	public const int TYPE_FREE_PACK_12_HOURS = 2;
	public const int TYPE_FREE_PACK_24_HOURS = 3;
	
	public const int TYPE_NEXT_MATCH_12_HOURS = 101;
	public const int TYPE_NEXT_MATCH_24_HOURS = 102;
	public const int TYPE_NEXT_MATCH_48_HOURS = 103;
	public const int TYPE_NEXT_MATCH_72_HOURS = 104;
	
	public static void InitialiseNotificationsPlugin()
	{
		instance = UTNotifications.Manager.Instance;
		instance.Initialize(false, 0, false);
		ScheduleNotificationsForFirstTime();
	}
	
	private static void ScheduleNotificationsForFirstTime()
	{
		// The flag is written before scheduling, and later calls skip this block.
		if (PlayerPrefs.GetInt("HasScheduledNotifications", 0) == 0)
		{
			PlayerPrefs.SetInt("HasScheduledNotifications", 1);
			ScheduleFreePack();
		}
	}

	public static void ScheduleFreePack()
	{
		instance.CancelNotification(TYPE_FREE_PACK_4_HOURS);
		instance.CancelNotification(TYPE_FREE_PACK_12_HOURS);
		instance.CancelNotification(TYPE_FREE_PACK_24_HOURS);

		string title = Translation.GetText("free-bonus");
		string message = Translation.GetText("you-have-a-free-pack");
		
		// The 3600 multiplier makes these second counts: 4 * 3600 + 40 = 14,440, which is forty
		// seconds past four hours, and 12 * 3600 = 43,200.
		instance.ScheduleNotification(4 * 3600 + 40, title, message, TYPE_FREE_PACK_4_HOURS, null, null, -1);
		instance.ScheduleNotification(12 * 3600, title, message, TYPE_FREE_PACK_12_HOURS, null, null, -1);
		instance.ScheduleNotification(24 * 3600, title, message, TYPE_FREE_PACK_24_HOURS, null, null, -1);
	}
	
	/// <summary>
	/// Cancels only the four next-match ids. Free-pack reminders stay scheduled.
	/// </summary>
	public static void CancelScheduledNotifications()
	{
		instance.CancelNotification(TYPE_NEXT_MATCH_12_HOURS);
		instance.CancelNotification(TYPE_NEXT_MATCH_24_HOURS);
		instance.CancelNotification(TYPE_NEXT_MATCH_48_HOURS);
		instance.CancelNotification(TYPE_NEXT_MATCH_72_HOURS);
	}
	
	public static void ScheduleNextMatchReminders(string yourClub, string opponentClub)
	{
		CancelScheduledNotifications();
		
		// Each delay uses its own translation key. The {YourClub} and {ClubName} placeholders are
		// filled with the two club names, and the title is the game name.
		string message = Translation.GetText("push-notification-next-match-1").Replace("{YourClub}", yourClub).Replace( "{ClubName}", opponentClub);
		instance.ScheduleNotification(12 * 3600, Game.GameName, message, TYPE_NEXT_MATCH_12_HOURS, null, null, -1);
		
		message =Translation.GetText("push-notification-next-match-2").Replace("{YourClub}", yourClub).Replace( "{ClubName}", opponentClub);
		instance.ScheduleNotification(24 * 3600, Game.GameName, message, TYPE_NEXT_MATCH_24_HOURS, null, null, -1);
		
		message = Translation.GetText("push-notification-next-match-3").Replace("{YourClub}", yourClub).Replace( "{ClubName}", opponentClub);
		instance.ScheduleNotification(48 * 3600, Game.GameName, message, TYPE_NEXT_MATCH_48_HOURS, null, null, -1);
		
		message = Translation.GetText("push-notification-next-match-4").Replace("{YourClub}", yourClub).Replace( "{ClubName}", opponentClub);
		instance.ScheduleNotification(72 * 3600, Game.GameName, message, TYPE_NEXT_MATCH_72_HOURS, null, null, -1);
	}
}

/*
 * Checks the local notification schedule the game writes to its log. Match reminders must follow
 * the team's next fixture across a whole tournament, and free pack reminders must be set up only
 * on a first start. Notifications keeps only log lines beginning with "Notification ", with
 * carriage returns trimmed so exact comparisons hold.
 */
using System.Linq;
using Xunit;

public class NotificationTests
{
	static string[] Notifications(string log)
	{
		return log.Split('\n').Select(line => line.TrimEnd('\r')).Where(line => line.StartsWith("Notification ")).ToArray();
	}

	[Fact]
	public void RemindersFollowTheTeamsNextMatchAndAreCancelledOnceItIsOut()
	{
		WholeTournament played = WholeTournament.Played.Value;

		string[] notes = Notifications(played.Log);
		Assert.Contains("Notification 1 scheduled in 14440 s: Free Bonus: Your free pack is ready!", notes);
		Assert.Contains("Notification 3 scheduled in 86400 s: Free Bonus: Your free pack is ready!", notes);
		// After the first match, the reminders of the next one.
		int cancel = System.Array.IndexOf(notes, "Notification 101 cancelled");
		Assert.True(cancel >= 0);
		Assert.Equal("Notification 104 cancelled", notes[cancel + 3]);
		Assert.StartsWith("Notification 101 scheduled in 43200 s: World Tournament Manager: England v ", notes[cancel + 4]);
		Assert.StartsWith("Notification 104 scheduled in 259200 s: World Tournament Manager: England play ", notes[cancel + 7]);
		// Once the team is out they are cancelled; the winner of the final has none left.
		int lastScheduled = System.Array.FindLastIndex(notes, line => line.Contains(" scheduled "));
		Assert.StartsWith("Notification 104 scheduled", notes[lastScheduled]);
		string[] cancelled = { "Notification 101 cancelled", "Notification 102 cancelled", "Notification 103 cancelled", "Notification 104 cancelled" };
		// If England won the final, nothing follows the last scheduling; otherwise 101 to 104 are
		// cancelled in order right after it.
		Assert.Equal(played.EndScreen.Contains("WinnerInfo/TeamName: England\n") ? new string[0] : cancelled, notes.Skip(lastScheduled + 1).Take(4));
	}

	[Fact]
	public void FreePackRemindersAreScheduledOnlyOnTheFirstStart()
	{
		string data = GameRun.NewDataFolder();
		// Both runs share one data folder, so the second start sees the state the first one left.
		GameRun first = GameRun.Play("show GameCanvas/MainMenu/InternationalMode\n", data);
		GameRun second = GameRun.Play("show GameCanvas/MainMenu/InternationalMode\n", data);

		// The first start schedules three reminders; the second logs no notification lines at all.
		Assert.Equal(3, Notifications(first.Log).Count(line => line.Contains(" scheduled ")));
		Assert.Empty(Notifications(second.Log));
	}
}

using System.Linq;
using Xunit;

public class NotificationTests
{
	const string Rows = "OverlayCanvas/ModalPanel(Clone)/SettingsModal/BottomPanel/SettingsContents/";
	const string Continue = "click GameCanvas/TacticsScreen/AutoPickButton\nclick OverlayCanvas/TopBar/ContinueBtn\n";

	// A free game on the quick engine, with force results clicked the given number of times.
	static string QuickGame(int forceClicks)
	{
		return "click GameCanvas/MainMenu/InternationalMode/IntGameBtn\n"
			+ "click GameCanvas/TeamSelectScreen/GroupList/GroupListView/ScrollView/GroupListContent/Group0/Team2\n"
			+ "click GameCanvas/TeamSelectScreen/TeamInfo/FreePlayBtn\n"
			+ "click OverlayCanvas/SideBar/Menu/Panel/Settings\nclick " + Rows + "MatchdayType/Button\n"
			+ string.Concat(Enumerable.Repeat("click " + Rows + "ForceResults/Button\n", forceClicks))
			+ "click OverlayCanvas/ModalPanel(Clone)/SettingsModal/TopPanel/CloseBtn\n";
	}

	static string[] Notifications(GameRun run)
	{
		return run.Log.Split('\n').Select(line => line.TrimEnd('\r')).Where(line => line.StartsWith("Notification ")).ToArray();
	}

	[Fact]
	public void APlayedMatchSchedulesTheNextMatchReminders()
	{
		GameRun run = GameRun.Play(QuickGame(0) + string.Concat(Enumerable.Repeat(Continue, 10)) + "show OverlayCanvas/TopBar/TeamName\n");

		string team = run.Output.Split('\n').First(line => line.StartsWith("OverlayCanvas/TopBar/TeamName: ")).Substring("OverlayCanvas/TopBar/TeamName: ".Length).TrimEnd('\r');
		string[] notes = Notifications(run);
		Assert.Contains("Notification 1 scheduled in 14440 s: Free Bonus: Your free pack is ready!", notes);
		Assert.Contains("Notification 3 scheduled in 86400 s: Free Bonus: Your free pack is ready!", notes);
		int cancel = System.Array.IndexOf(notes, "Notification 101 cancelled");
		Assert.True(cancel >= 0);
		Assert.Equal("Notification 104 cancelled", notes[cancel + 3]);
		Assert.StartsWith("Notification 101 scheduled in 43200 s: World Tournament Manager: " + team + " v ", notes[cancel + 4]);
		Assert.StartsWith("Notification 104 scheduled in 259200 s: World Tournament Manager: " + team + " play ", notes[cancel + 7]);
	}

	[Fact]
	public void RemindersAreCancelledOnceTheTeamIsOut()
	{
		// Always losing, the team is out after its third group match (25 June at the latest).
		GameRun run = GameRun.Play(QuickGame(2) + string.Concat(Enumerable.Repeat(Continue, 200)));

		string[] notes = Notifications(run);
		int lastScheduled = System.Array.FindLastIndex(notes, line => line.Contains(" scheduled "));
		Assert.StartsWith("Notification 104 scheduled", notes[lastScheduled]);
		Assert.Equal(new[] { "Notification 101 cancelled", "Notification 102 cancelled", "Notification 103 cancelled", "Notification 104 cancelled" }, notes.Skip(lastScheduled + 1).Take(4));
	}

	[Fact]
	public void FreePackRemindersAreScheduledOnlyOnTheFirstStart()
	{
		string data = GameRun.NewDataFolder();
		GameRun first = GameRun.Play("show GameCanvas/MainMenu/InternationalMode\n", data);
		GameRun second = GameRun.Play("show GameCanvas/MainMenu/InternationalMode\n", data);

		Assert.Equal(3, Notifications(first).Count(line => line.Contains(" scheduled ")));
		Assert.Empty(Notifications(second));
	}
}

/*
 * Tests the saved international game: continuing must restore what was shown when it was saved,
 * and restarting must end the old save on the server and begin a new one. Each test uses one data
 * folder for all its runs, so a later GameRun.Play reads the save and server log an earlier run
 * left behind. The View script prints the top bar, squad, schedule and inbox. Lines picks out the
 * lines under one prefix so that two runs can be compared line by line.
 */
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using Xunit;

public class SaveTests
{
	/// <summary>
	/// The launch modal appears when a save exists; its IntGameBtn continues the game and
	/// IntRestartBtn restarts it.
	/// </summary>
	const string Modal = "OverlayCanvas/ModalPanel(Clone)/LaunchGameModal_Int(Clone)/BottomPanel/Content/InternationalBackground/Grid/";
	const string Settings = "OverlayCanvas/ModalPanel(Clone)/SettingsModal/";
	// A free game on the third team of group A (a third-pot side, never a restricted one).
	const string NewGame = "click GameCanvas/MainMenu/InternationalMode/IntGameBtn\n"
		+ "click GameCanvas/TeamSelectScreen/GroupList/GroupListView/ScrollView/GroupListContent/Group0/Team2\n"
		+ "click GameCanvas/TeamSelectScreen/TeamInfo/FreePlayBtn\n";
	const string View = "show OverlayCanvas/TopBar\n"
		+ "click OverlayCanvas/SideBar/Menu/Panel/Squad\nshow GameCanvas/SquadScreen\n"
		+ "click OverlayCanvas/SideBar/Menu/Panel/Schedule\nshow GameCanvas/ScheduleScreen\n"
		+ "click OverlayCanvas/SideBar/Menu/Panel/Overview\nshow GameCanvas/OverviewScreen/OverviewInbox\n";

	static string[] Lines(string output, string prefix)
	{
		// StartsWith also keeps every deeper path under the prefix, so one prefix covers a whole
		// screen.
		return output.Split('\n').Where(line => line.StartsWith(prefix)).ToArray();
	}

	[Fact]
	public void ContinueRestoresTheGameAsItWasSaved()
	{
		string data = GameRun.NewDataFolder();
		string first;
		// The first match watched live, then the game saved from the settings.
		using (LiveRun run = LiveRun.NewGame(data))
		{
			run.NextReport();
			run.Type("click GameCanvas/MatchReportScreen/Continue/ContinueBtn");
			run.Type("click OverlayCanvas/SideBar/Menu/Panel/Settings\nclick " + Settings + "BottomPanel/SettingsContents/Save/Button\nclick " + Settings + "TopPanel/CloseBtn");
			first = run.Type(View);
		}
		// Showing OverlayCanvas prints the launch modal, so its team name can be compared with the
		// one saved.
		GameRun second = GameRun.Play("click GameCanvas/MainMenu/InternationalMode/IntGameBtn\nshow OverlayCanvas\nclick " + Modal + "IntGameBtn\n" + View, data);

		string team = Lines(first, "OverlayCanvas/TopBar/TeamName: ").First().Substring("OverlayCanvas/TopBar/TeamName: ".Length);
		Assert.Contains(Modal + "GameDetails/TeamName: " + team, second.Output);
		// The first run must have moved past the start date and have a scored fixture, so the
		// comparison is made on a game in progress.
		Assert.DoesNotContain("Game Date: Fri 01 Jun 2018", first);
		Assert.NotEmpty(Lines(first, "GameCanvas/ScheduleScreen/Schedule/ScheduleContainer/ScrollView/SchedulePanel/Fixture0/Score/"));
		foreach (string prefix in new[] { "OverlayCanvas/TopBar/GameCalendar/", "GameCanvas/SquadScreen/", "GameCanvas/ScheduleScreen/", "GameCanvas/OverviewScreen/OverviewInbox/" })
		{
			// Each section must print the same lines in the same order after continuing.
			Assert.Equal(Lines(first, prefix), Lines(second.Output, prefix));
		}
		Assert.DoesNotContain("Exception", second.Log);
	}

	[Fact]
	public void RestartEndsTheSavedGameAndBeginsANewOne()
	{
		string data = GameRun.NewDataFolder();
		// This first run creates the save that the later runs continue and restart.
		GameRun.Play(NewGame, data);
		// Continuing once must keep the saved game's start time for the server.
		GameRun.Play("click GameCanvas/MainMenu/InternationalMode/IntGameBtn\nclick " + Modal + "IntGameBtn\n", data);
		// A restart given up on the team select screen keeps the save; the next one ends it.
		GameRun third = GameRun.Play("click GameCanvas/MainMenu/InternationalMode/IntGameBtn\nclick " + Modal + "IntRestartBtn\nclick GameCanvas/TeamSelectScreen/BackBtn\n"
			+ "click GameCanvas/MainMenu/InternationalMode/IntGameBtn\nshow OverlayCanvas\nclick " + Modal + "IntRestartBtn\n"
			+ "click GameCanvas/TeamSelectScreen/GroupList/GroupListView/ScrollView/GroupListContent/Group1/Team3\nclick GameCanvas/TeamSelectScreen/TeamInfo/FreePlayBtn\nshow OverlayCanvas/TopBar\n", data);

		Assert.Contains(Modal + "GameDetails/TeamName: ", third.Output);
		Assert.Contains("OverlayCanvas/TopBar/GameCalendar/Game Date: Fri 01 Jun 2018", third.Output);
		string requests = File.ReadAllText(Path.Combine(data, "server-requests.log"));
		// The lazy .*? lets other fields sit between the action and its startdate.
		MatchCollection started = Regex.Matches(requests, "\"action\":\"startedNewGame\".*?\"startdate\":\"(\\d+)\"");
		MatchCollection ended = Regex.Matches(requests, "\"action\":\"updateEndStatus\",\"endstatus\":\"2\",\"startdate\":\"(\\d+)\"");
		// Only the first game and the completed restart count as starts, since the abandoned
		// restart sends none. The last end-status request must carry the first game's start date.
		Assert.Equal(2, started.Count);
		Assert.Equal(started[0].Groups[1].Value, ended[ended.Count - 1].Groups[1].Value);
		Assert.DoesNotContain("Exception", third.Log);
	}
}

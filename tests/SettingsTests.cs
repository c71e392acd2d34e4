using System.Linq;
using Xunit;

public class SettingsTests
{
	const string Modal = "OverlayCanvas/ModalPanel(Clone)/SettingsModal";
	const string Rows = Modal + "/BottomPanel/SettingsContents/";
	const string First = "GameCanvas/ScheduleScreen/Schedule/ScheduleContainer/ScrollView/SchedulePanel/Fixture0";
	const string NewGame = "click GameCanvas/MainMenu/InternationalMode/IntGameBtn\n"
		+ "click GameCanvas/TeamSelectScreen/GroupList/GroupListView/ScrollView/GroupListContent/Group0/Team2\n"
		+ "click GameCanvas/TeamSelectScreen/TeamInfo/FreePlayBtn\n"
		+ "click OverlayCanvas/SideBar/Menu/Panel/Settings\n";

	[Fact]
	public void ChangesShowAndAreStillThereAfterARestart()
	{
		string data = GameRun.NewDataFolder();
		GameRun first = GameRun.Play(NewGame + "show " + Rows + "Music\nclick " + Rows + "Music/Button\nclick " + Rows + "SFX/Button\nclick " + Rows + "Shadows/Button\n"
			// Leaving the language picker by its background changes nothing.
			+ "click " + Rows + "Language/Button\nclick OverlayCanvas/ModalPanel(Clone)\nshow OverlayCanvas/ModalPanel(Clone)\n", data);
		GameRun second = GameRun.Play("click GameCanvas/MainMenu/BackPanel/SettingsBtn\nshow " + Modal + "\n", data);

		Assert.Contains(Rows + "Music/Button/Text: On", first.Output);
		foreach (GameRun run in new[] { first, second })
		{
			Assert.Contains(Rows + "Music/Button/Text: Off", run.Output);
			Assert.Contains(Rows + "SFX/Button/Text: Off", run.Output);
			Assert.Contains(Rows + "Shadows/Button/Text: On", run.Output);
			Assert.Contains(Rows + "Language/Button/Text: English", run.Output);
		}
		Assert.DoesNotContain("LanguageModal", first.Output);
	}

	[Fact]
	public void MatchdayTypeAndForcedResultsDecideTheNextMatch()
	{
		string data = GameRun.NewDataFolder();
		// Four clicks take force results through ALWAYS WIN, ALWAYS LOSE and OFF back to ALWAYS WIN.
		string toggles = "click " + Rows + "MatchdayType/Button\nshow " + Rows + "MatchdayType\n"
			+ string.Concat(Enumerable.Repeat("click " + Rows + "ForceResults/Button\nshow " + Rows + "ForceResults\n", 4))
			+ "click " + Modal + "/TopPanel/CloseBtn\n";
		GameRun first = GameRun.Play(NewGame + toggles
			+ string.Concat(Enumerable.Repeat("click GameCanvas/TacticsScreen/AutoPickButton\nclick OverlayCanvas/TopBar/ContinueBtn\n", 10))
			+ "show OverlayCanvas/TopBar/TeamName\nclick OverlayCanvas/SideBar/Menu/Panel/Schedule\nshow " + First + "\n", data);
		// The matchday type is part of the saved game; forced results are not.
		GameRun second = GameRun.Play("click GameCanvas/MainMenu/InternationalMode/IntGameBtn\n"
			+ "click OverlayCanvas/ModalPanel(Clone)/LaunchGameModal_Int(Clone)/BottomPanel/Content/InternationalBackground/Grid/IntGameBtn\n"
			+ "click OverlayCanvas/SideBar/Menu/Panel/Settings\nshow " + Modal + "\n", data);

		string[] forced = first.Output.Split('\n').Where(line => line.StartsWith(Rows + "ForceResults/Button/Text: ")).ToArray();
		Assert.Equal(new[] { "ALWAYS WIN", "ALWAYS LOSE", "OFF", "ALWAYS WIN" }, forced.Select(line => line.Substring(line.IndexOf(": ") + 2)));
		Assert.Contains(Rows + "MatchdayType/Button/Text: Quick Engine", first.Output);
		string team = first.Output.Split('\n').First(line => line.StartsWith("OverlayCanvas/TopBar/TeamName: ")).Substring("OverlayCanvas/TopBar/TeamName: ".Length);
		string side = first.Output.Contains(First + "/HomeTeam: " + team) ? "Home" : "Away";
		Assert.Contains(First + "/Score/" + side + "Score: 5", first.Output);
		Assert.Contains(Rows + "MatchdayType/Button/Text: Quick Engine", second.Output);
		Assert.Contains(Rows + "ForceResults/Button/Text: OFF", second.Output);
	}

	[Fact]
	public void ChoosingALanguageReloadsTheGameToItsStartScreen()
	{
		string data = GameRun.NewDataFolder();
		GameRun run = GameRun.Play(NewGame + "click " + Rows + "Language/Button\n"
			+ "click OverlayCanvas/ModalPanel(Clone)/LanguageModal_Desktop(Clone)/BottomPanel/ScrollView/Content/LangBtn(Clone)\nwait 2\nshow GameCanvas\n"
			+ "click GameCanvas/MainMenu/InternationalMode/IntGameBtn\n"
			+ "click OverlayCanvas/ModalPanel(Clone)/LaunchGameModal_Int(Clone)/BottomPanel/Content/InternationalBackground/Grid/IntGameBtn\nshow OverlayCanvas/TopBar\n", data);

		Assert.Contains("GameCanvas/MainMenu/InternationalMode/IntGameBtn/Text: International Mode", run.Output);
		Assert.DoesNotContain("GameCanvas/OverviewScreen", run.Output);
		Assert.Contains("OverlayCanvas/TopBar/GameCalendar/Game Date: Fri 01 Jun 2018", run.Output);
		Assert.DoesNotContain("error:", run.Output);
		Assert.DoesNotContain("Exception", run.Log);
	}
}

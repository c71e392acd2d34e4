/*
 * Drives the settings screen through scripted game runs and checks the path and value lines that
 * the runs print. Each script is a chain of newline-ended click and show commands, and
 * GameRun.Play runs it. Two runs that share one data folder show that toggled options are still
 * set after a restart. A third run checks that choosing a language, or pressing Exit, sends the
 * game back to its start screen.
 */
using Xunit;

public class SettingsTests
{
	const string Modal = "OverlayCanvas/ModalPanel(Clone)/SettingsModal";
	/// <summary>
	/// Ends in a slash, so a row name such as Music can be appended directly.
	/// </summary>
	const string Rows = Modal + "/BottomPanel/SettingsContents/";
	/// <summary>
	/// Starts an international game with Team2 of Group0 in free play and then opens the in-game
	/// settings; every command ends in a newline so more commands can follow.
	/// </summary>
	const string NewGame = "click GameCanvas/MainMenu/InternationalMode/IntGameBtn\n"
		+ "click GameCanvas/TeamSelectScreen/GroupList/GroupListView/ScrollView/GroupListContent/Group0/Team2\n"
		+ "click GameCanvas/TeamSelectScreen/TeamInfo/FreePlayBtn\n"
		+ "click OverlayCanvas/SideBar/Menu/Panel/Settings\n";

	[Fact]
	public void ChangesShowAndAreStillThereAfterARestart()
	{
		string data = GameRun.NewDataFolder();
		// Music is shown before its click, so the first output holds its starting On state as well
		// as the later Off.
		GameRun first = GameRun.Play(NewGame + "show " + Rows + "Music\nclick " + Rows + "Music/Button\nclick " + Rows + "SFX/Button\nclick " + Rows + "Shadows/Button\n"
			// Leaving the language picker by its background changes nothing.
			+ "click " + Rows + "Language/Button\nclick OverlayCanvas/ModalPanel(Clone)\nshow OverlayCanvas/ModalPanel(Clone)\n", data);
		// This run opens settings from the main menu with the same data folder, so the values it
		// shows can only come from the first run.
		GameRun second = GameRun.Play("click GameCanvas/MainMenu/BackPanel/SettingsBtn\nshow " + Modal + "\n", data);

		Assert.Contains(Rows + "Music/Button/Text: On", first.Output);
		foreach (GameRun run in new[] { first, second })
		{
			Assert.Contains(Rows + "Music/Button/Text: Off", run.Output);
			Assert.Contains(Rows + "SFX/Button/Text: Off", run.Output);
			Assert.Contains(Rows + "Shadows/Button/Text: On", run.Output);
			Assert.Contains(Rows + "Language/Button/Text: English", run.Output);
		}
		// Clicking the picker's background must have closed the language modal without picking
		// anything.
		Assert.DoesNotContain("LanguageModal", first.Output);
		// The matchday type and force results rows are debug rows, hidden.
		Assert.Contains(Rows + "Save/", first.Output);
		Assert.DoesNotContain("MatchdayType", first.Output);
		Assert.DoesNotContain("ForceResults", first.Output);
	}

	[Fact]
	public void ChoosingALanguageOrExitReloadsTheGameToItsStartScreen()
	{
		string data = GameRun.NewDataFolder();
		GameRun run = GameRun.Play(NewGame + "click " + Rows + "Language/Button\n"
			+ "click OverlayCanvas/ModalPanel(Clone)/LanguageModal_Desktop(Clone)/BottomPanel/ScrollView/Content/LangBtn(Clone)\nshow GameCanvas\n"
			+ "click GameCanvas/MainMenu/InternationalMode/IntGameBtn\n"
			+ "click OverlayCanvas/ModalPanel(Clone)/LaunchGameModal_Int(Clone)/BottomPanel/Content/InternationalBackground/Grid/IntGameBtn\nshow OverlayCanvas/TopBar\n"
			// Exit goes back to the start screen as well.
			+ "click OverlayCanvas/SideBar/Menu/Panel/Settings\nclick " + Rows + "Exit/Button\nshow GameCanvas\n", data);

		// Counts the start-screen button text by splitting on it: two occurrences give three
		// pieces, hence minus one. One appears after the language change and one after Exit.
		Assert.Equal(2, run.Output.Split("GameCanvas/MainMenu/InternationalMode/IntGameBtn/Text: International Mode").Length - 1);
		Assert.DoesNotContain("GameCanvas/OverviewScreen", run.Output);
		Assert.Contains("OverlayCanvas/TopBar/GameCalendar/Game Date: Fri 01 Jun 2018", run.Output);
		Assert.DoesNotContain("error:", run.Output);
		Assert.DoesNotContain("Exception", run.Log);
	}
}

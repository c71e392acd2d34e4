using System.IO;
using System.Text;
using System.Text.RegularExpressions;
using Xunit;

public class EndGameTests
{
	[Fact]
	public void AfterTheFinalTheEndScreenNamesTheWinnerThenTheStatsLeadBackToTheMenu()
	{
		const string settings = "OverlayCanvas/ModalPanel(Clone)/SettingsModal";
		StringBuilder commands = new StringBuilder();
		commands.Append("click GameCanvas/MainMenu/InternationalMode/IntGameBtn\n");
		commands.Append("click GameCanvas/TeamSelectScreen/GroupList/GroupListView/ScrollView/GroupListContent/Group0/Team2\n");
		commands.Append("click GameCanvas/TeamSelectScreen/TeamInfo/FreePlayBtn\nwait 5\n");
		// Quick matches, always lost: the managed team is out after the group stage.
		commands.Append("click OverlayCanvas/SideBar/Menu/Panel/Settings\n");
		commands.Append("click " + settings + "/BottomPanel/SettingsContents/MatchdayType/Button\n");
		commands.Append("click " + settings + "/BottomPanel/SettingsContents/ForceResults/Button\n");
		commands.Append("click " + settings + "/BottomPanel/SettingsContents/ForceResults/Button\n");
		commands.Append("click " + settings + "/TopPanel/CloseBtn\n");
		for (int i = 0; i < 300; i++)
		{
			commands.Append("click OverlayCanvas/TopBar/ContinueBtn\nclick GameCanvas/TacticsScreen/AutoPickButton\n");
			commands.Append("show GameCanvas/EndGameScreen/WinnerInfo\nclick GameCanvas/EndGameScreen/ContinueBtn\n");
		}
		commands.Append("show GameCanvas/StatsScreen/Panel/CompStats/Winner\nshow GameCanvas/StatsScreen/Panel/TeamStats/CompStatus\n");
		commands.Append("click GameCanvas/StatsScreen/Panel/BottomPanel/ReturnMainMenuBtn\nwait 2\nshow GameCanvas/MainMenu\n");
		string data = GameRun.NewDataFolder();

		GameRun run = GameRun.Play(commands.ToString(), data);

		// Shown once, after the final, with the team that won it.
		MatchCollection endScreen = Regex.Matches(run.Output, "EndGameScreen/WinnerInfo/TeamName: (.+)");
		Assert.Single(endScreen);
		string winner = endScreen[0].Groups[1].Value;
		Assert.NotEqual("Egypt", winner);
		Assert.Contains("CompStats/Winner/Value: " + winner, run.Output);
		Assert.Contains("TeamStats/CompStatus/Value: Out in the group stage", run.Output);
		// Back at the start screen, with the finished game's save gone.
		Assert.Contains("GameCanvas/MainMenu/InternationalMode/IntGameBtn/Text: International Mode", run.Output);
		Assert.Empty(Directory.GetFiles(data, "SM2018_save_INT*", SearchOption.AllDirectories));
		Assert.DoesNotContain("Exception", run.Log);
	}
}

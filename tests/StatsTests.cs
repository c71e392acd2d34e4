using System.Text;
using Xunit;

public class StatsTests
{
	[Fact]
	public void AWonTournamentEndsOnTheStatsScreenWithItsAwardsThenGoesBackToTheMenu()
	{
		const string Settings = "OverlayCanvas/ModalPanel(Clone)/SettingsModal/BottomPanel/SettingsContents/";
		StringBuilder commands = new StringBuilder();
		commands.Append("click GameCanvas/MainMenu/InternationalMode/IntGameBtn\nclick GameCanvas/TeamSelectScreen/TeamInfo/FreePlayBtn\nwait 5\n");
		// Quick matches, always won: the settings' matchday type and forced results.
		commands.Append("click OverlayCanvas/SideBar/Menu/Panel/Settings\nclick " + Settings + "MatchdayType/Button\nclick " + Settings + "ForceResults/Button\nclick OverlayCanvas/ModalPanel(Clone)\n");
		// Day after day to the final; the winner's screen leads to the stats screen, which leads back to the menu.
		for (int i = 0; i < 400; i++)
		{
			commands.Append("click GameCanvas/EndGameScreen/ContinueBtn\nshow GameCanvas/StatsScreen/Panel\nclick GameCanvas/StatsScreen/Panel/BottomPanel/ReturnMainMenuBtn\n");
			commands.Append("click GameCanvas/TacticsScreen/AutoPickButton\nclick OverlayCanvas/TopBar/ContinueBtn\nclick GameCanvas/MatchReportScreen/Continue/ContinueBtn\n");
		}
		commands.Append("wait 3\nshow\n");

		GameRun run = GameRun.Play(commands.ToString());

		Assert.Contains("StatsScreen/Panel/CompStats/Winner/Value: England", run.Output);
		Assert.Contains("StatsScreen/Panel/TeamStats/MatchesPlayed/Value: 7", run.Output);
		Assert.Contains("StatsScreen/Panel/TeamStats/MatchesWon/Value: 7", run.Output);
		Assert.Contains("StatsScreen/Panel/TeamStats/GoalsScored/Value: 35", run.Output);
		Assert.Contains("StatsScreen/Panel/TeamStats/CleanSheets/Value: 7", run.Output);
		foreach (string award in new[] { "GoldenBoot", "GoldenBall", "GoldenGlove", "BestYoungPlayer" })
		{
			Assert.Matches(@"StatsScreen/Panel/Awards/" + award + @"/Value: \w\. \w", run.Output);
		}
		string after = run.Output.Substring(run.Output.LastIndexOf("StatsScreen/Panel"));
		Assert.Contains("GameCanvas/MainMenu/InternationalMode/IntGameBtn/Text: International Mode", after);
	}
}

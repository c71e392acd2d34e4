/*
 * Starts free play with the default team and checks the first overview screen and top bar. The
 * checks cover the start date, team name, England's pointless group table, a friendly as next
 * fixture and the welcome message. They also cover the stats header after one scroll right and the
 * squad page reached by clicking the top bar's team name.
 */
using System.Text.RegularExpressions;
using Xunit;

public class OverviewTests
{
	[Fact]
	public void OverviewAndTopBarShowTheDateGroupNextFixtureAndNews()
	{
		const string Overview = "GameCanvas/OverviewScreen";
		GameRun run = GameRun.Play("click GameCanvas/MainMenu/InternationalMode/IntGameBtn\nclick GameCanvas/TeamSelectScreen/TeamInfo/FreePlayBtn\n"
			+ "show OverlayCanvas/TopBar\nshow " + Overview + "\nclick " + Overview + "/LeftElements/Stats/RightScroll\nshow " + Overview + "/LeftElements/Stats/StatsHeader\n"
			+ "click OverlayCanvas/TopBar/TeamName\nshow OverlayCanvas/TopBar/PageName\n");

		Assert.Contains("OverlayCanvas/TopBar/GameCalendar/Game Date: Fri 01 Jun 2018", run.Output);
		Assert.Contains("OverlayCanvas/TopBar/TeamName: England", run.Output);
		Assert.Contains("OverlayCanvas/TopBar/PageName: Overview", run.Output);
		// England's group of four, all on no points yet.
		Assert.Equal(4, Regex.Matches(run.Output, @"GroupTable/InternationalTableRow\d/points: 0").Count);
		Assert.Matches(@"GroupTable/InternationalTableRow\d/TeamName: England", run.Output);
		// The first fixture is a friendly before the tournament.
		Assert.Matches(@"NextFixture/(HomeTeam|AwayTeam): England", run.Output);
		Assert.Contains("NextFixture/CompStage: Friendly", run.Output);
		Assert.Matches(@"NextFixture/Date: \w{3} 0\d Jun 2018", run.Output);
		Assert.Contains("MessageHeader: Welcome to the job", run.Output);
		// One RightScroll click moves the stats header to Top Assists.
		Assert.Contains("StatsHeader/TitleBtn/Text: Top Assists", run.Output);
		// Clicking the top bar team name leads to the squad page.
		Assert.Contains("OverlayCanvas/TopBar/PageName: Squad", run.Output);
		Assert.DoesNotContain("Exception", run.Log);
	}
}

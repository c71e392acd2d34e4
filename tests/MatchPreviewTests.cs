/*
 * Plays one scripted session from a new free game up to England's first matchday. It checks that
 * the scout's opposition report and the matchday preview describe the same fixture that the
 * overview lists as next. The whole script is one newline-separated command string passed to
 * GameRun.Play, and the assertions search the path and text lines it leaves in run.Output. Stadium
 * and team names are read back out of that text with regular expressions, so later checks compare
 * against whatever fixture was generated rather than fixed names.
 */
using System.Text.RegularExpressions;
using Xunit;

public class MatchPreviewTests
{
	/// <summary>
	/// Enters international mode and starts free play with the team the select screen offers first,
	/// which the assertions below expect to be England.
	/// </summary>
	const string NewGame = "click GameCanvas/MainMenu/InternationalMode/IntGameBtn\nclick GameCanvas/TeamSelectScreen/TeamInfo/FreePlayBtn\n";
	/// <summary>
	/// The scripts count presses of the top bar's continue button to reach the day before the
	/// friendly and then matchday.
	/// </summary>
	const string Continue = "click OverlayCanvas/TopBar/ContinueBtn\n";
	const string Report = "OverlayCanvas/ModalPanel(Clone)/Opposition_Report_Modal_Int(Clone)";
	const string Preview = "GameCanvas/MatchdayPreviewScreen";

	[Fact]
	public void TheScoutReportAndTheMatchdayPreviewShowTheNextFixture()
	{
		// The day before England's first friendly the scout's report is read from the inbox; on
		// the day the line-up is picked again (an injured starter would hold it back) and the
		// preview comes up.
		string fixture = "GameCanvas/OverviewScreen/LeftElements/NextFixtureContainer/NextFixture/";
		// The fixture container is shown without its trailing slash, while the variable keeps the
		// slash so the patterns below can address its child lines. Inbox Message 2 and its action
		// button open the scout report modal, which is printed and then closed before play
		// continues.
		GameRun run = GameRun.Play(NewGame + Continue + Continue + "show OverlayCanvas/TopBar/GameCalendar\nshow " + fixture.TrimEnd('/') + "\n"
			+ "click \"GameCanvas/OverviewScreen/OverviewInbox/InboxContainer/ScrollView/InboxPanel/Message 2\"\n"
			+ "click \"OverlayCanvas/ModalPanel(Clone)/InboxMessageModal_Int(Clone)/BottomPanel/MessageContainer/MessageContent/Panel/SinglePanel/SingleButton2/actionButton\"\n"
			+ "show \"" + Report + "\"\nclick \"" + Report + "/TopPanel/CloseBtn\"\n"
			+ Continue + Continue + Continue + "click GameCanvas/TacticsScreen/AutoPickButton\n" + Continue
			+ "show OverlayCanvas/TopBar/PageName\nshow " + Preview + "\n");

		Assert.Contains("OverlayCanvas/TopBar/GameCalendar/Game Date: Tue 05 Jun 2018", run.Output);
		// Group 1 captures the rest of the line after the label. If no such line was printed the
		// value is empty, and the England check below fails.
		string stadium = Regex.Match(run.Output, fixture + "Location: (.+)").Groups[1].Value;
		string home = Regex.Match(run.Output, fixture + "HomeTeam: (.+)").Groups[1].Value;
		string away = Regex.Match(run.Output, fixture + "AwayTeam: (.+)").Groups[1].Value;
		Assert.Contains("England", new[] { home, away });

		// The report prints date and kick-off time as one text containing a literal backslash-n,
		// so the C# string escapes the backslash.
		Assert.Contains(Report + "/BottomPanel/Info Panel/MatchDetails/Date/Text: Wed 06 Jun 2018\\n15:00", run.Output);
		Assert.Contains(Report + "/BottomPanel/Info Panel/MatchDetails/Stadium/Text: " + stadium, run.Output);
		Assert.Contains(Report + "/BottomPanel/Info Panel/MatchDetails/Comp/Text: Friendly", run.Output);
		// Report is escaped because its (Clone) parentheses would otherwise be read as regex
		// groups; three key players are expected.
		Assert.Equal(3, Regex.Matches(run.Output, Regex.Escape(Report) + @"/BottomPanel/Info Panel/KeyPlayers/Player\d/Text: ").Count);
		// Player\d+ accepts two-digit slot numbers, needed to count a full eleven.
		Assert.Equal(11, Regex.Matches(run.Output, Regex.Escape(Report) + @"/BottomPanel/Tactics/TacticPitch/Formation/Player\d+/PlayerNameBox/Text: ").Count);

		Assert.Contains("OverlayCanvas/TopBar/PageName: Match Preview", run.Output);
		Assert.Contains(Preview + "/TopPanel/HomeTeam/teamname: " + home, run.Output);
		Assert.Contains(Preview + "/TopPanel/AwayTeam/teamname: " + away, run.Output);
		Assert.Contains(Preview + "/MiddlePanel/Stadium: " + stadium, run.Output);
		Assert.Contains(Preview + "/MiddlePanel/Date: Wed 06 Jun 2018", run.Output);
		Assert.Contains(Preview + "/MiddlePanel/Comp: Friendly", run.Output);
		foreach (string side in new[] { "HomeTactics", "AwayTactics" })
		{
			// Preview holds no regex metacharacters, so it goes unescaped; each side must list
			// eleven starters and twelve substitutes.
			Assert.Equal(11, Regex.Matches(run.Output, Preview + "/" + side + @"/TacticPitch/Formation/Player\d+/PlayerNameBox/Text: ").Count);
			Assert.Equal(12, Regex.Matches(run.Output, Preview + "/" + side + @"/SubBench/Player\d+/PlayerNameBox/Text: ").Count);
		}
		// run.Log is separate from run.Output, so a logged exception fails the test even when
		// every displayed value was right.
		Assert.DoesNotContain("Exception", run.Log);
	}
}

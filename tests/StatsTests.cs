/*
 * Rebuilds England's cup record from the match reports of the shared whole-tournament run. It then
 * checks that record against the team totals on the stats screen, and checks that each award names
 * a player and that the best team has eleven rated players.
 */
using System.Linq;
using System.Text.RegularExpressions;
using Xunit;

public class StatsTests
{
	const string Top = "GameCanvas/MatchReportScreen/TopPanel/";

	[Fact]
	public void AfterTheTournamentTheStatsAddUpTheTeamsMatchesAndNameTheAwards()
	{
		// Played.Value runs the tournament on first use, and later tests reuse the same result.
		WholeTournament played = WholeTournament.Played.Value;

		// The team's matches in the tournament, as their reports gave them: its goals, then the other side's.
		int[][] matches = played.Reports.Where(report => report.Contains("/Competition/Comp: International Cup\n")).Select(report =>
		{
			// Report lines read "path: value", so the part after ": " is the score.
			int home = int.Parse(report.Split('\n').First(line => line.StartsWith(Top + "ScorePanel/hometeamscore: ")).Split(": ")[1]);
			int away = int.Parse(report.Split('\n').First(line => line.StartsWith(Top + "ScorePanel/awayteamscore: ")).Split(": ")[1]);
			// Orders each pair as England first: an away report of 1-2 becomes [2, 1], a win.
			return report.Contains(Top + "HomeTeam/teamname: England\n") ? new[] { home, away } : new[] { away, home };
		}).ToArray();
		Assert.Contains(matches.Length, new[] { 3, 4, 5, 7 });
		// Each expected line ends in "\n", so a count of 1 cannot match a shown 10.
		Assert.Contains("TeamStats/MatchesPlayed/Value: " + matches.Length + "\n", played.Stats);
		Assert.Contains("TeamStats/MatchesWon/Value: " + matches.Count(m => m[0] > m[1]) + "\n", played.Stats);
		Assert.Contains("TeamStats/GoalsScored/Value: " + matches.Sum(m => m[0]) + "\n", played.Stats);
		Assert.Contains("TeamStats/GoalsConceded/Value: " + matches.Sum(m => m[1]) + "\n", played.Stats);
		Assert.Contains("TeamStats/CleanSheets/Value: " + matches.Count(m => m[1] == 0) + "\n", played.Stats);
		foreach (string award in new[] { "GoldenBoot", "GoldenBall", "GoldenGlove", "BestYoungPlayer" })
		{
			// Each award value must look like an initial, a dot, a space and a letter, as in "J.
			// Smith".
			Assert.Matches(@"StatsScreen/Panel/Awards/" + award + @"/Value: \w\. \w", played.Stats);
		}
		// The team of the tournament: eleven players, each with a rating.
		Assert.Equal(11, Regex.Matches(played.Stats, @"/BestTeam/.+/PlayerRating/Text: \d").Count);
	}
}

using System.Text.RegularExpressions;
using Xunit;

public class EndGameTests
{
	[Fact]
	public void AfterTheFinalTheEndScreenNamesTheWinnerThenTheStatsLeadBackToTheMenu()
	{
		WholeTournament played = WholeTournament.Played.Value;

		// Shown on the final's day, with one of its two sides; the stats name both.
		Assert.Contains("Game Date: Mon 16 Jul 2018", played.EndScreen);
		string winner = Regex.Match(played.EndScreen, "EndGameScreen/WinnerInfo/TeamName: (.+)").Groups[1].Value;
		string home = Regex.Match(played.FinalDay, "/HomeName: (.+)").Groups[1].Value;
		string away = Regex.Match(played.FinalDay, "/AwayName: (.+)").Groups[1].Value;
		Assert.Contains(winner, new[] { home, away });
		Assert.Contains("CompStats/Winner/Value: " + winner + "\n", played.Stats);
		Assert.Contains("CompStats/Second/Value: " + (winner == home ? away : home) + "\n", played.Stats);
		// How far the team went: out after its three group matches, or after the last 16, the
		// quarter-finals or the semi-finals (then the play-off), or in the final.
		int matches = Regex.Matches(played.Schedule, "/CompName: International Cup\n").Count;
		string status = winner == "England" ? "Winner" : home == "England" || away == "England" ? "Runner-up"
			: new[] { "Out in the group stage", "Out in the last 16", "Out in the quarter-finals", null, "Out in the semi-finals" }[matches - 3];
		Assert.Contains("TeamStats/CompStatus/Value: " + status + "\n", played.Stats);
		// Back at the start screen, with the finished game's save gone.
		Assert.Contains("GameCanvas/MainMenu/InternationalMode/IntGameBtn/Text: International Mode", played.Menu);
		Assert.False(played.SaveKept);
		Assert.DoesNotContain("Exception", played.Log);
	}
}

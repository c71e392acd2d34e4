/*
 * Checks that a show on a fresh run prints the International Mode button and logs no exception.
 */
using Xunit;

public class StartTests
{
	[Fact]
	public void StartScreenShowsTheInternationalModeButton()
	{
		GameRun run = GameRun.Play("show\n");

		Assert.Contains("GameCanvas/MainMenu/InternationalMode/IntGameBtn/Text: International Mode", run.Output);
		Assert.DoesNotContain("Exception", run.Log);
	}
}

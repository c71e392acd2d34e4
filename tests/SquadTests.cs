/*
 * Edits England's squad through scripted runs and counts the player lines that the squad panel
 * prints. One run swaps a squad player for one from the search pool and then sorts by age. The
 * other adds two players from the pool, choosing in a modal who leaves, to reach the keeper limit.
 */
using System.Linq;
using System.Text.RegularExpressions;
using Xunit;

public class SquadTests
{
	/// <summary>
	/// Picks no team before free play, then opens the Squad screen.
	/// </summary>
	const string NewGame = "click GameCanvas/MainMenu/InternationalMode/IntGameBtn\nclick GameCanvas/TeamSelectScreen/TeamInfo/FreePlayBtn\nclick OverlayCanvas/SideBar/Menu/Panel/Squad\n";
	const string Panel = "GameCanvas/SquadScreen/SquadContainer/ScrollView/SquadPanel";
	const string Results = "GameCanvas/searchScreen/SearchResults/ResultsContainer/ScrollView/Panel/";
	/// <summary>
	/// Player buttons in this modal choose who leaves the squad for the player being added.
	/// </summary>
	const string Modal = "OverlayCanvas/ModalPanel(Clone)/SquadModal_Desktop_Int(Clone)/BottomPanel/SquadContainer/ScrollView/SquadPanel/";

	[Fact]
	public void APlayerIsSwappedForOneFromThePoolAndTheSquadSortsByAge()
	{
		// England's squad before the deadline: J. Bradwell (DR) makes way for L. Thornford (DR). Under
		// a Thai locale, whose calendar counts years from another era, the deadline is still 2018's.
		GameRun run = GameRun.Play(NewGame + "show " + Panel + "\nclick " + Panel + "/Player820/PlayerContentGeneral/RemovePlayerBtn\n"
			+ "click GameCanvas/searchScreen/SearchBtn\nclick \"" + Results + "L. Thornford/AddPlayer\"\nshow OverlayCanvas/TopBar/PageName\n"
			+ "click GameCanvas/SquadScreen/SquadContainer/PlayerGeneralHeaders/Age\nshow " + Panel + "\n", locale: "th_TH.UTF-8");

		// The page name is shown once, between the two panel dumps, so the text before it is the
		// old squad and the text after it is the new one.
		string[] squads = run.Output.Split("OverlayCanvas/TopBar/PageName: Squad");
		Assert.Equal(2, squads.Length);
		Assert.Equal(23, Regex.Matches(squads[0], "PlayerContentGeneral/PlayerName: ").Count);
		Assert.Contains("Player820/PlayerContentGeneral/PlayerName: J. Bradwell", squads[0]);
		string after = squads[1];
		Assert.Equal(23, Regex.Matches(after, "PlayerContentGeneral/PlayerName: ").Count);
		Assert.DoesNotContain("J. Bradwell", after);
		Assert.Contains("PlayerContentGeneral/PlayerName: L. Thornford", after);
		// Ages are read in display order; comparing them with a sorted copy fails on any order
		// such as 24, 19, 30.
		int[] ages = Regex.Matches(after, @"PlayerContentGeneral/PlayerAge: (\d+)").Select(m => int.Parse(m.Groups[1].Value)).ToArray();
		Assert.Equal(ages.OrderBy(age => age), ages);
		Assert.DoesNotContain("Exception", run.Log);
	}

	[Fact]
	public void AKeeperCannotMakeWayWhenOnlyThreeAreLeft()
	{
		// England take four keepers: the first keeper may go for an outfield player, the next may not.
		string add = "click GameCanvas/SquadScreen/AddPlayerButton\nclick GameCanvas/searchScreen/SearchBtn\n";
		// Player814 goes out for Thornford. For Ashham, the click on Player813 is refused and
		// Player820 leaves instead.
		GameRun run = GameRun.Play(NewGame + add + "click \"" + Results + "L. Thornford/AddPlayer\"\nclick \"" + Modal + "Player814/Button\"\n"
			+ "click OverlayCanvas/SideBar/Menu/Panel/Squad\n" + add + "click \"" + Results + "L. Ashham/AddPlayer\"\nclick \"" + Modal + "Player813/Button\"\n"
			+ "click \"" + Modal + "Player820/Button\"\nclick OverlayCanvas/SideBar/Menu/Panel/Squad\nshow " + Panel + "\n");

		Assert.DoesNotContain("error: " + Modal + "Player814/Button", run.Output);
		Assert.Contains("error: " + Modal + "Player813/Button is not interactable", run.Output);
		// After two one-for-one swaps the squad still holds 23 players.
		Assert.Equal(23, Regex.Matches(run.Output, "PlayerContentGeneral/PlayerName: ").Count);
		Assert.Contains("PlayerContentGeneral/PlayerName: L. Thornford", run.Output);
		Assert.Contains("PlayerContentGeneral/PlayerName: L. Ashham", run.Output);
		// The refused keeper is still listed.
		Assert.Contains("Player813/PlayerContentGeneral/PlayerName", run.Output);
		Assert.DoesNotContain("Player814/", run.Output);
		Assert.DoesNotContain("Player820/", run.Output);
		Assert.DoesNotContain("Exception", run.Log);
	}
}

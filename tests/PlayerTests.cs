/*
 * Drives a new England game through one script of click, show and type commands, then checks the
 * text that `GameRun.Play` returns in `run.Output` and `run.Log`. The script first opens
 * Player815's profile, tries a fitness boost, and compares him and then Player811 with a squad
 * mate. It then searches the players outside the squad by name, by age and by an unmatched name.
 * The output is one long string, so the checks split it at marker texts to tell the phases apart.
 */
using System.Linq;
using System.Text.RegularExpressions;
using Xunit;

public class PlayerTests
{
	/// <summary>
	/// Ends on the squad screen, so the script can click squad panel rows straight away.
	/// </summary>
	const string NewGame = "click GameCanvas/MainMenu/InternationalMode/IntGameBtn\nclick GameCanvas/TeamSelectScreen/TeamInfo/FreePlayBtn\nclick OverlayCanvas/SideBar/Menu/Panel/Squad\n";
	const string Profile = "OverlayCanvas/ModalPanel(Clone)/PlayerProfileModal_Desktop_Int(Clone)";
	const string Search = "GameCanvas/searchScreen/";
	const string AgeModal = "OverlayCanvas/ModalPanel(Clone)/PlayerAgeModal_Desktop_Int(Clone)/BottomPanel/Content/";
	const string Refusal = "OverlayCanvas/ModalPanel(Clone)/ConfirmModal_Int(Clone)";

	[Fact]
	public void AProfileShowsThePlayerAndTheSearchFiltersEnglandsPool()
	{
		// England's B. Fenton, compared with his fellow left back H. Millworth (eight rows), and the
		// keepers J. Halfield and M. Carrford compared (six rows, no exception); then the seven players
		// of the pool outside the squad searched by name (the four whose names hold "field"), by age
		// (20 to 26), and by a name no one has.
		string search = "click " + Search + "SearchBtn\nshow " + Search + "SearchResults/ResultsContainer\nclick " + Search + "ResetBtn\n";
		// The open profile compared with another player of the squad, shown, then closed.
		string CompareWith(int player) => "click \"" + Profile + "/BottomPanel/Container/ActionButtons/ComparePlayer\"\n"
			+ "click \"" + Profile + "/BottomPanel/Container/SquadContent/SquadContainer/ScrollView/SquadPanel/Player" + player + "\"\n"
			+ "show \"" + Profile + "/BottomPanel/Container/ComparePlayer\"\nclick \"" + Profile + "/TopPanel/CloseBtn\"\n";
		// CompareWith ends by closing the profile, so clicking Player811 next opens a fresh
		// profile. Each search block ends with ResetBtn, so every search starts from a reset
		// screen.
		GameRun run = GameRun.Play(NewGame + "click GameCanvas/SquadScreen/SquadContainer/ScrollView/SquadPanel/Player815\n"
			+ "show \"" + Profile + "\"\nclick \"" + Profile + "/BottomPanel/Container/ProfileContent/PlayerBio/BoostPanel/BoostFitness\"\n"
			+ "show \"" + Refusal + "\"\nclick \"" + Refusal + "/BottomPanel/CancelBtn\"\nclick \"" + Profile + "/BottomPanel/ProfileNavBar/StatsTab\"\nshow \"" + Profile + "/BottomPanel/Container/StatsContent\"\n"
			+ CompareWith(816) + "click GameCanvas/SquadScreen/SquadContainer/ScrollView/SquadPanel/Player811\n" + CompareWith(812)
			+ "click GameCanvas/SquadScreen/AddPlayerButton\n"
			+ "type " + Search + "Container/InputField field\n" + search
			+ "click " + Search + "Container/Panel/AgeSearch/Button\ntype \"" + AgeModal + "MaxAgeSlider\" 26\ntype \"" + AgeModal + "MinAgeSlider\" 20\n"
			+ "click \"" + AgeModal + "ConfirmBtn\"\nshow " + Search + "Container/Panel/AgeSearch\n" + search
			+ "type " + Search + "Container/InputField zzz\n" + search);

		Assert.Contains(Profile + "/TopPanel/Player Name: Ben Fenton", run.Output);
		Assert.Contains(Profile + "/BottomPanel/Container/ProfileContent/PlayerBio/Nationality/Text: English", run.Output);
		Assert.Contains(Profile + "/BottomPanel/Container/ProfileContent/Position/Value: DL", run.Output);
		Assert.Contains(Profile + "/BottomPanel/Container/ProfileContent/PlayerBio/AgeBox/Value: 22", run.Output);
		Assert.Contains(Profile + "/BottomPanel/Container/StatsContent/CurrentSeasonsStats/Apps/Value: 0 (0)", run.Output);
		// Without credits a fitness boost is refused, unless he is fully fit and it is off.
		Assert.Contains(run.Output.Contains("PlayerBio/Fitness/Value: 100%") ? "BoostFitness is not interactable" : Refusal + "/BottomPanel/ModalText: You do not have enough credits.", run.Output);
		Assert.Contains(Profile + "/BottomPanel/Container/ComparePlayer/Player2/Name: H. Millworth", run.Output);
		// Splitting at the first comparison's name leaves Fenton's comparison in part 0 and the
		// keepers' comparison in part 1.
		string[] comparisons = run.Output.Split("/ComparePlayer/Player2/Name: H. Millworth");
		// Only single-digit rows (Stat0 to Stat9) with a numeric value are counted.
		Assert.Equal(8, Regex.Matches(comparisons[0], @"/ComparePlayer/ComparisonContent/Stat\d/P2StatVal: \d+").Count);
		Assert.Equal(6, Regex.Matches(comparisons[1], @"/ComparePlayer/ComparisonContent/Stat\d/P2StatVal: \d+").Count);

		// The age button shows "20 - 26" only after the age modal is confirmed. So part 0 holds
		// the name search, and part 1 holds the age search and the "zzz" search.
		string[] results = run.Output.Split(Search + "Container/Panel/AgeSearch/Button/Text: 20 - 26");
		Assert.Equal(2, results.Length);
		string[] byName = Regex.Matches(results[0], @"/PlayerName: (.+)").Select(m => m.Groups[1].Value).ToArray();
		// Sorted before comparing, so the order of the results on screen is not checked.
		Assert.Equal(new[] { "H. Halfield", "M. Woodfield", "R. Kerrfield", "T. Cotfield" }, byName.OrderBy(name => name));
		int[] ages = Regex.Matches(results[1], @"/PlayerAge: (\d+)").Select(m => int.Parse(m.Groups[1].Value)).ToArray();
		Assert.NotEmpty(ages);
		Assert.All(ages, age => Assert.InRange(age, 20, 26));
		// Only the unmatched "zzz" search should show the no-players row, and exactly once.
		Assert.Single(Regex.Matches(run.Output, "NoPlayersRow/Text: "));
		// EndsWith proves that row came from the final search in the script.
		Assert.EndsWith(Search + "SearchResults/ResultsContainer/ScrollView/Panel/NoPlayersRow/Text: No results yet", run.Output.Trim());
		Assert.DoesNotContain("Exception", run.Log);
	}
}

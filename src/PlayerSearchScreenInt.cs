/*
 * Runs the player search screen for an international game: it builds the filter panel, filters and
 * orders the player pool, and draws up to 30 result rows with add or swap buttons.
 * drawClubSearchScreen must run first, because it fills the static screen references and the swap
 * target that resetSearch, getResults and DrawSearchResults read. The Search button starts search,
 * which runs getResults on a worker thread through CielaSpike's StartCoroutineAsync, waits for it
 * and then draws the results field. Filter values (ages, value, positions, searching flag) are
 * static members inherited from ClubSearchScreen, so modals and sort handlers elsewhere share
 * them. Setting the static redraw flag makes Update draw the current results again on the next
 * frame.
 */
using UnityEngine;
using System.Collections;
using System;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using UnityEngine.Events;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using CielaSpike;
using DG.Tweening;

public class PlayerSearchScreenInt : ClubSearchScreen {
	static GameObject searchScreen;
	static GameObject container;
	static GameObject overlayCanvas;
	static GameObject gameCanvas;
	/// <summary>
	/// ID of the squad player to be replaced by the chosen result; -1 means no swap target, and the
	/// add button then opens a squad modal instead of swapping directly.
	/// </summary>
	public static int PlayerToSwap = -1;
	private static Dictionary<int, LeagueData> leagueList = new Dictionary<int, LeagueData>();
	private static Dictionary<int,Club> clubList = new Dictionary<int,Club>();
	private static Dictionary<int,CountryData> nationalityList;
	private int teamID;
	/// <summary>
	/// Polled by Update every frame; any code can set it to have the stored results drawn again.
	/// </summary>
	public static bool redraw = false;
	/// <summary>
	/// Nationality filter read by getResults; 0 turns the filter off, and drawClubSearchScreen sets
	/// it from the managed club's ClubID.
	/// </summary>
	public static int natID = 0;
	/// <summary>
	/// Latest filtered and ordered result set; search and redrawResults pass it to
	/// DrawSearchResults.
	/// </summary>
	private Dictionary<int, PlayerData> results = new Dictionary<int, PlayerData>();
	private InternationalGame game;

	void Update(){
		if (redraw) {
			redrawResults ();
		}
	}
	
	void redrawResults(){
		// The flag is cleared before drawing, so a set only triggers one redraw.
		redraw = false;
		DrawSearchResults (results);
	}

	public void drawClubSearchScreen(){
		drawClubSearchScreen(-1);
	}

	/// <summary>
	/// Caches the screen objects in static fields, wires the buttons, sets up the position control
	/// for the swap target and finishes with resetSearch, which needs those cached fields.
	/// </summary>
	public void drawClubSearchScreen(int playerID){
		PlayerToSwap = playerID;
		game = InternationalGame.Instance;
		gameCanvas = UI.GetInstance ().gameCanvas;
		teamID = game.ManagedClub[0].ClubID;
		searchScreen = UI.screens[211];
		overlayCanvas = GameObject.Find("OverlayCanvas");

		container = searchScreen.transform.Find ("Container").gameObject;
		searchScreen.transform.Find ("Container/TitlePanel/Text").GetComponent<Text> ().text = Translation.GetText ("player-search");
		Toast toast = GameObject.Find ("Toast").GetComponent<Toast> ();
		searchScreen.transform.Find ("SearchBtn").GetComponent<Button>().onClick.AddListener (delegate {
			// The inherited searching flag stops a second search from starting while one is still
			// running.
			if (!searching) {
				StartCoroutine (search ());
			}
		});

		searchScreen.transform.Find ("ResetBtn").GetComponent<Button>().onClick.AddListener (delegate {
			resetSearch ();
		});

		searchScreen.transform.Find ("SearchBtn/Text").GetComponent<Text> ().text = Translation.GetText ("search");
		searchScreen.transform.Find ("ResetBtn/Text").GetComponent<Text> ().text = Translation.GetText ("reset");

		Button backButton = searchScreen.transform.Find ("BackBtn").GetComponent<Button> ();
		backButton.GetComponent<Button> ().onClick.AddListener (delegate {
			UI.GetInstance().ChangeScreenInternational((int)Constants.ScreenIDs.Squad);
		});

		// Old listeners on the filter panel buttons are removed first, so the position and age
		// buttons get only the handlers added below.
		Button[] buttons = container.transform.Find ("Panel").GetComponentsInChildren<Button> ();
		foreach (Button btn in buttons) {
			btn.onClick.RemoveAllListeners ();
		}

		natID = teamID;

		// When the swap target is a goalkeeper (position 1), the position filter is fixed to GK
		// and its button is disabled. Any other case opens the position modal, with true passed
		// when a swap target is set.
		if (PlayerToSwap != -1) {
			// Set position if the player is a goalkeeper
			if (Player.GetPosition(PlayerToSwap) == 1) {
				container.transform.Find ("Panel/PositionSearch/Button/Text").GetComponent<Text> ().text =  Translation.GetText("string-pos-GK");
				container.transform.Find ("Panel/PositionSearch/Button").GetComponent<Button>().interactable = false;
			} else {
				container.transform.Find ("Panel/PositionSearch/Button").GetComponent<Button>().interactable = true;
				container.transform.Find ("Panel/PositionSearch/Button").GetComponent<Button> ().onClick.AddListener (delegate {
					ModalController.Instance ().ShowPlayerPosModal (true);
				});
			}
		} else {
			container.transform.Find ("Panel/PositionSearch/Button").GetComponent<Button>().interactable = true;
			container.transform.Find ("Panel/PositionSearch/Button").GetComponent<Button> ().onClick.AddListener (delegate {
				ModalController.Instance ().ShowPlayerPosModal ();
			});
		}

		container.transform.Find ("Panel/AgeSearch/Button").GetComponent<Button> ().onClick.AddListener (delegate {
			ModalController.Instance ().ShowPlayerAgeModal(minAge, maxAge);
		});

		GameObject CountrySearchButton = container.transform.Find ("Panel/CountrySearch").gameObject;
		GameObject LeagueSearchButton = container.transform.Find ("Panel/LeagueSearch").gameObject;
		// The country and league filters are hidden on this screen, since nationality comes from
		// natID.
		CountrySearchButton.SetActive (false);
		LeagueSearchButton.SetActive(false);

		container.transform.Find ("Panel/PositionSearch/Text").GetComponent <Text> ().text = Translation.GetText ("position");
		container.transform.Find ("Panel/AgeSearch/Text").GetComponent <Text> ().text = Translation.GetText ("Squad-Age");
		container.transform.Find ("InputField/Placeholder").GetComponentInChildren <Text> ().text = Translation.GetText ("enter-text");
		unselectedColour = "A5C8F9FF";
		selectedColour = "53D841FF";

		results.Clear ();
		resetSearch ();
	}
	
	/// <summary>
	/// Static so that result row handlers can call it. It restores the default filters (ages 15 to
	/// 35, rating 61 to 99, value 0 to 99999, no positions, empty name), shows the filter panel and
	/// hides the results. It reads searchScreen and container, so drawClubSearchScreen has to have
	/// run.
	/// </summary>
	public static new void resetSearch() {		
		GameObject resultsContainer = searchScreen.transform.Find ("SearchResults").gameObject;

		container.transform.Find ("Panel/LeagueSearch/Button").GetComponent<Button>().interactable = false;
		// Turns the Search button back on after DrawSearchResults turned it off.
		searchScreen.transform.Find ("SearchBtn").GetComponent<Button>().interactable = true;
		GameObject InputField = searchScreen.transform.Find ("Container/InputField").gameObject;

		selectedPositions = new List<int>();
		countryID = 0;
		leagueID = 0;
		clubID = 0;
		minRating = 61;
		maxRating = 99;
		minAge = 15;
		maxAge = 35;
		minVal = 0;
		maxVal = 99999;
		// Zeroes the first ten entries of the inherited selectedAmount array.
		Array.Clear (selectedAmount, 0, 10);
		selectedPositions.Clear ();
		InputField.GetComponent <InputField> ().text = string.Empty;
		// Keeps the label at GK for a goalkeeper swap target, matching the locked button set in
		// drawClubSearchScreen.
		container.transform.Find("Panel/PositionSearch/Button/Text").GetComponent<Text>().text = PlayerToSwap != -1 && Player.GetPosition(PlayerToSwap) == 1 ? Translation.GetText("string-pos-GK") : Translation.GetText("any");
		container.transform.Find("Panel/AgeSearch/Button/Text").GetComponent<Text>().text = Translation.GetText("any");
		
		container.SetActive (true);
		resultsContainer.SetActive (false);
	}

	public IEnumerator search() {
		searching = true;

		Game game = Game.instance;
		GameObject gameCanvas = UI.GetInstance().gameCanvas;
		// This local lookup through the game canvas hides the static searchScreen field for the
		// rest of the coroutine.
		GameObject searchScreen = gameCanvas.transform.Find("searchScreen").gameObject;
		// While the search runs, the spinner is shown in place of the search icon; both are put
		// back after drawing.
		searchScreen.transform.Find("SearchBtn/Image").gameObject.SetActive(false);
		searchScreen.transform.Find("SearchBtn/LoadSpin").gameObject.SetActive(true);
		results.Clear();

		Task task;
		// getResults runs as a threaded coroutine, and this coroutine stays suspended until its
		// task finishes, so the results are complete before they are drawn.
		this.StartCoroutineAsync(getResults(), out task);
		yield return task.Wait();
		DrawSearchResults (results);

		searchScreen.transform.Find("SearchBtn/LoadSpin").gameObject.SetActive(false);
		searchScreen.transform.Find("SearchBtn/Image").gameObject.SetActive(true);
		searching = false;
	}

	/// <summary>
	/// Builds the results field as a chain of filters, each one rebuilt with ToDictionary. It
	/// switches to the Unity main thread (JumpToUnity) for steps that touch Unity objects and goes
	/// back to the worker thread (JumpBack) for the rest.
	/// </summary>
	protected IEnumerator getResults() {
		// Reading the InputField is a Unity API call, so it happens on the main thread before the
		// filtering moves back to the worker.
		yield return Ninja.JumpToUnity;
		GameObject PlayerNameSearch = container.transform.Find("InputField").gameObject;
		int[] positions = Constants.GetAllPlayerPositions();
		string searchString = PlayerNameSearch.GetComponent<InputField>().text.ToLower();
		yield return Ninja.JumpBack;
		
		Dictionary<int,PlayerData> playerData = game.g_PlayerData;

		// The base pool keeps players for whom PlayerExists holds and whose Status is not 1.
		results = playerData
			.Where(kvp => {
				return  PlayerData.PlayerExists(kvp.Key) && 
						kvp.Value.Status != 1;
			})
			.ToDictionary(i => i.Key, i => i.Value);
		
		searchString = Helpers.RemoveDiacritics(searchString);
		// The name match ignores case and compares both sides after Helpers.RemoveDiacritics. It
		// accepts a hit in the forename, the surname or "forename surname", so "an sm" matches Dan
		// Smith through the combined form.
		if (searchString != string.Empty) {
			results = results
				.Where(kvp => {
                    return kvp.Value.Forename != null && kvp.Value.Surname != null && 
                    (
                        (Helpers.RemoveDiacritics(kvp.Value.Forename).ToLower().Contains(searchString)) ||
                        (Helpers.RemoveDiacritics(kvp.Value.Surname).ToLower().Contains(searchString)) ||
                        ( (Helpers.RemoveDiacritics(kvp.Value.Forename.ToLower() + " " + Helpers.RemoveDiacritics(kvp.Value.Surname.ToLower()))).Contains(searchString) )
                    );
				})
				.ToDictionary(i => i.Key, i => i.Value);
		}

		if (natID != 0) {
			results = results
				.Where(kvp => {
					return kvp.Value.CountryDataID == natID;
				})
				.ToDictionary(i => i.Key, i => i.Value);
		}

		// Remove players that are already in the managed team's lineup
		results = results.Where(kvp => {
			// Players already in the current user's lineup are dropped so they can't be offered as
			// additions.
			return !InternationalGame.Instance.ManagedClub[InternationalGame.Instance.g_currUser].Lineup.Contains(kvp.Key);
		}).ToDictionary(i => i.Key, i => i.Value);

		results = results.Where(kvp => {
			return Player.GetAge(kvp.Key) >= minAge;
		}).ToDictionary(i => i.Key, i => i.Value);
		// A maxAge of 35 is treated as no upper limit: with the defaults a 38-year-old passes,
		// while maxAge 30 would remove them.
		if (maxAge != 35) {
			results = results.Where(kvp => {
			return Player.GetAge(kvp.Key) <= maxAge;
			}).ToDictionary(i => i.Key, i => i.Value);
		}

		// The value filter runs on the main thread and uses the game's current date. minVal is in
		// thousands, so minVal 500 keeps players valued at 500000 or more.
		yield return Ninja.JumpToUnity;
		results = results.Where(kvp => {
			DateTime currentDate = Game.instance.CurrentDate;
			return Player.GetValue(kvp.Key, false, currentDate) >= minVal * 1000;
		}).ToDictionary(i => i.Key, i => i.Value);
		yield return Ninja.JumpBack;
		// A goalkeeper swap target limits results to goalkeepers and clears any chosen positions.
		if (Player.GetPosition(PlayerToSwap) == 1) {
			selectedPositions.Clear ();
			results = results.Where (kvp => {
				return Player.GetPosition (kvp.Key, true) == 1;
			}).ToDictionary(i => i.Key, i => i.Value);
		} else if (selectedPositions.Count > 0) {
			
			// The first pass keeps players whose primary position (GetPosition with true) is one
			// of the selected codes.
			results = results.Where (kvp => {
				return selectedPositions.Contains(Player.GetPosition (kvp.Key, true));
			}).ToDictionary(i => i.Key, i => i.Value);

			Dictionary<int,PlayerData> resultsTemp = new Dictionary<int, PlayerData>();
			// The second pass tests each selected code as a bit mask against GetPosition without
			// the flag, so a position of 6 matches a selected 4 because 6 & 4 is 4. GroupBy on the
			// key drops players that several codes would add twice.
			foreach (int pos in selectedPositions) {
				resultsTemp = resultsTemp.Concat(results.Where(kvp => {
					return (Player.GetPosition (kvp.Key) & pos)> 0;
				}).ToDictionary(i => i.Key, i => i.Value)).GroupBy(e => e.Key).ToDictionary(g => g.Key, g => g.First().Value);
			}
			results = resultsTemp;
		} else if (PlayerToSwap != -1) {
			results = results.Where (kvp => {
				return Player.GetPosition (kvp.Key, true) != 1;
			}).ToDictionary(i => i.Key, i => i.Value);
		}
		yield return Ninja.JumpBack;
		// The dictionary is rebuilt from the sequence sorted by
		// InternationalPlayer.GetOverallRating, highest first.
		results = results.OrderByDescending(kvp => {
			return InternationalPlayer.GetOverallRating(kvp.Key);
		}).ToDictionary(i => i.Key, i => i.Value);
		yield return null;
	}

	/// <summary>
	/// Static so that redrawResults and header sort handlers can redraw from a given dictionary. It
	/// labels the header, binds the sort buttons to the passed dictionary, clears old rows, then
	/// clones the hidden PlayerRow template for each drawn player.
	/// </summary>
	static void DrawSearchResults(Dictionary<int,PlayerData> results) {
		GameObject gameCanvas = UI.GetInstance().gameCanvas;
		GameObject searchScreen = gameCanvas.transform.Find("searchScreen").gameObject;

		GameObject container = searchScreen.transform.Find("Container").gameObject;
		GameObject resultsContainer = searchScreen.transform.Find("SearchResults").gameObject;
		GameObject PlayerScrollContainer = resultsContainer.transform.Find ("ResultsContainer/ScrollView/Panel").gameObject;
		GameObject Header = resultsContainer.transform.Find ("Header").gameObject;

		GameObject PlayerRow = PlayerScrollContainer.transform.Find ("PlayerRow").gameObject;
		PlayerRow.SetActive(false);
		GameObject NoResultsRow = PlayerScrollContainer.transform.Find ("NoPlayersRow").gameObject;
		
		// Search stays disabled while results are shown; resetSearch turns it back on.
		searchScreen.transform.Find ("SearchBtn").GetComponent<Button>().interactable = false;
		
		Header.transform.Find("PlayerPos/Text").GetComponent<Text>().text = Translation.GetText("Squad-Position");
		Header.transform.Find("PlayerName/Text").GetComponent<Text>().text = Translation.GetText("Squad-Name");
		Header.transform.Find("PlayerInfo/Text").GetComponent<Text>().text = Translation.GetText("Squad-Info");
		Header.transform.Find("PlayerAge/Text").GetComponent<Text>().text = Translation.GetText("Squad-Age");
		Header.transform.Find("PlayerNation/Text").GetComponent<Text>().text = Translation.GetText("Squad-Nat");
		Header.transform.Find("PlayerValue/Text").GetComponent<Text>().text = Translation.GetText("Squad-Value");
		Header.transform.Find("PlayerRating/Text").GetComponent<Text>().text = Translation.GetText("Squad-Rating");

		resultsContainer.transform.Find("TitlePanel/Text").GetComponent<Text>().text = Translation.GetText("player-search");
		NoResultsRow.transform.Find("Text").GetComponent<Text>().text = Translation.GetText("gn-No-Results");

		Header.transform.Find("PlayerPos").GetComponent<Button>().onClick.RemoveAllListeners();
		Header.transform.Find("PlayerName").GetComponent<Button>().onClick.RemoveAllListeners();
		Header.transform.Find("PlayerValue").GetComponent<Button>().onClick.RemoveAllListeners();
		Header.transform.Find("PlayerRating").GetComponent<Button>().onClick.RemoveAllListeners();
		Header.transform.Find("PlayerAge").GetComponent<Button>().onClick.RemoveAllListeners();

		// Each header button hands the same results dictionary to a ClubSearchScreen sort method
		// under a column key.
		Header.transform.Find("PlayerPos").GetComponent<Button>().onClick.AddListener(delegate {
			ClubSearchScreen.sortListByInt("Pos", results);
		});
		Header.transform.Find("PlayerName").GetComponent<Button>().onClick.AddListener(delegate {
			ClubSearchScreen.sortListByString("PlayerName", results);
		});
		Header.transform.Find("PlayerRating").GetComponent<Button>().onClick.AddListener(delegate {
			ClubSearchScreen.sortListByInt("PlayerRating", results);
		});
		Header.transform.Find("PlayerValue").GetComponent<Button>().onClick.AddListener(delegate {
			ClubSearchScreen.sortListByInt("Value", results);
		});
		Header.transform.Find("PlayerAge").GetComponent<Button>().onClick.AddListener(delegate {
			ClubSearchScreen.sortListByInt("Age", results);
		});
		Header.transform.Find("PlayerNation").GetComponent<Button>().onClick.AddListener(delegate {
			ClubSearchScreen.sortListByInt("Nat", results);
		});

		// Every child from index 2 on is destroyed, removing rows from an earlier draw while the
		// first two children stay.
		for (int i = PlayerScrollContainer.transform.childCount, k = 2; k < i; ++k) {
			GameObject child = PlayerScrollContainer.transform.GetChild (k).gameObject;
			Destroy (child);
		}

		container.SetActive(false);
		resultsContainer.SetActive(true);

		// At most 30 rows are drawn: with 45 results numResults is 30, and with 12 results it is
		// 12.
		int numResults = 30;
		int count = results.Count;
		if(numResults > count) 
			numResults = count;

		int drawn = 0;

		if(numResults > 0) {
			NoResultsRow.SetActive(false);
			foreach (KeyValuePair<int,PlayerData> kvp in results) {
				// Entries past the cap are still enumerated but not drawn.
				if (numResults > drawn) {
					PlayerData pData = kvp.Value;
					int playerID = kvp.Key;

					int n = 0;
					// A player whose name parses as an integer is skipped without counting as
					// drawn, so a later entry takes its slot.
					if(int.TryParse(Player.GetName(playerID, false), out n))
						continue;

					GameObject instance = (GameObject)Instantiate(PlayerRow);
					instance.transform.SetParent(PlayerScrollContainer.transform);
					instance.transform.localScale = PlayerRow.transform.localScale;
					instance.SetActive(true);
					
					Color colPos = Player.GetPositionColour(playerID);
					
					instance.name = Player.GetName(playerID, false);
					instance.transform.Find("POSImage").GetComponent<Image>().color = colPos;
					instance.transform.Find("PlayerPos").GetComponent<Text>().color = colPos;
					instance.transform.Find("PlayerPos").GetComponent<Text>().text = Helpers.GetPlayerPositionString(Player.GetPosition(playerID, true));

					instance.transform.Find("PlayerName").GetComponent<Text>().text = Player.GetName(playerID, false);
					instance.transform.Find("PlayerAge").GetComponent<Text>().text = Player.GetAge(playerID).ToString();
					instance.transform.Find("PlayerRating/Image/Num").GetComponent<Text>().text = InternationalPlayer.GetOverallRating(playerID).ToString();
					instance.transform.Find("PlayerNation").GetComponent<Image>().sprite = ImageController.GetCountryFlag(CountryData.GetCode (PlayerData.GetCountryDataID (playerID)));
					InternationalPlayer.GetPlayerInfoString(playerID, InternationalGame.Instance.ManagedClub[0].ClubID, instance);

					// The displayed value is computed with DateTime.MinValue as the date, not the
					// game's current date used by the filter.
					DateTime currentDate = DateTime.MinValue;
					instance.transform.Find("PlayerValue").GetComponent<Text>().text = Helpers.GetValueText((int)Player.GetValue(playerID, false, currentDate), true);
					
					// Player row button
					instance.GetComponent<Button>().onClick.AddListener(delegate {
						UI.GetInstance().ShowPlayerPageInt(playerID);
					});

					// Player swap button
					GameObject transferSwapButton = instance.transform.Find("AddPlayer").gameObject;
					transferSwapButton.SetActive(true);
					// A player already in the first team gets a disabled "selected" button and no
					// click handler.
					if (InternationalPlayer.GetFirstTeam(playerID)) {
						transferSwapButton.transform.GetComponent<Button>().interactable = false;
						transferSwapButton.transform.Find("Text").GetComponent<Text>().text = Translation.GetText("selected");
					} else {
						transferSwapButton.transform.Find("Text").GetComponent<Text>().text = Translation.GetText("add-to-team");		
						// With a swap target set, the click resets the filters, swaps the two
						// players, shows a toast and returns to the squad screen. Without one, it
						// opens a modal to pick the squad player to replace.
						if (PlayerToSwap != -1) {
							instance.transform.Find("AddPlayer").GetComponent<Button>().onClick.AddListener(delegate {
								resetSearch();
								InternationalPlayer.SwapPlayer(playerID, PlayerToSwap);
								Helpers.ShowToast(Translation.GetText("player-added"));
								UI.GetInstance().ChangeScreenInternational((int)Constants.ScreenIDs.Squad);
							});
						}else{
							instance.transform.Find("AddPlayer").GetComponent<Button>().onClick.AddListener(delegate {
								ModalController.Instance().ShowSquadModalToSwapPlayer_Int(InternationalGame.Instance.ManagedClub[0].ClubID, playerID);
							});
						}
					}

					drawn += 1;
				}
			}

			// Shows the no-results row when every candidate was skipped for having a numeric name,
			// even though results was not empty.
			if (drawn == 0) {
				NoResultsRow.SetActive(true);
			}
		} else {
			NoResultsRow.SetActive(true);
		}
	}
}

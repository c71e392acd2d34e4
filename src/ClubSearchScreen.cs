using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The player search of the club game, and the base of the international one (PlayerSearchScreenInt).
/// The filters are static, shared by the search screen and the filter modals that set them; each
/// setter also shows its choice on the filter's button of the open search screen.
/// </summary>
public class ClubSearchScreen : MonoBehaviour
{
	public static List<int> selectedPositions = new List<int>();
	public static int countryID;
	public static int leagueID;
	public static int clubID;
	public static int natID;
	public static int roleID;
	public static int transferStatus;
	public static int minRating = 61;
	public static int maxRating = 99;
	public static int minAge = 15;
	public static int maxAge = 35;
	public static int minVal;
	public static int maxVal = 99999;
	// How many options are chosen in each filter (positions first).
	public static int[] selectedAmount = new int[10];
	// The tints of filter options, chosen and not (hex RGBA).
	public static string selectedColour = "53D841FF";
	public static string unselectedColour = "A5C8F9FF";

	// The leagues of the chosen country and the clubs of the chosen league, for their modals.
	static Dictionary<int, LeagueData> leagues = new Dictionary<int, LeagueData>();
	static Dictionary<int, Club> clubs = new Dictionary<int, Club>();
	// The last sort, so that sorting by the same column again reverses it.
	static string sortColumn;
	static bool sortAscending;

	protected bool searching;

	public void drawClubSearchScreen()
	{
		resetSearch();
	}

	public void drawTransferList()
	{
		SetTransferStatusToSearch((int)PlayerTransferStatus.TransferListed);
	}

	public void drawLoanList()
	{
		SetTransferStatusToSearch((int)PlayerTransferStatus.LoanListed);
	}

	public static void resetSearch()
	{
		selectedPositions = new List<int>();
		countryID = 0;
		leagueID = 0;
		clubID = 0;
		natID = 0;
		roleID = 0;
		transferStatus = (int)PlayerTransferStatus.None;
		minRating = 61;
		maxRating = 99;
		minAge = 15;
		maxAge = 35;
		minVal = 0;
		maxVal = 99999;
		Array.Clear(selectedAmount, 0, selectedAmount.Length);
		foreach (string filter in new[] { "PositionSearch", "AgeSearch", "CountrySearch", "LeagueSearch", "ClubSearch", "NatSearch", "RoleSearch" })
		{
			SetFilterLabel(filter, Translation.GetText("any"));
		}
	}

	// The filter's button on the player search that is shown (the club game's or the
	// international one), or null when none is.
	static Transform FilterButton(string filter)
	{
		GameObject screen = UI.screens.Values.FirstOrDefault(s => s != null && (s.name == "clubSearchScreen" || s.name == "searchScreen") && s.activeInHierarchy);
		return screen == null ? null : screen.transform.Find("Container/Panel/" + filter + "/Button");
	}

	static void SetFilterLabel(string filter, string text)
	{
		Transform button = FilterButton(filter);
		if (button != null)
		{
			button.Find("Text").GetComponent<Text>().text = text;
		}
	}

	/// <summary>
	/// Adds the position to the chosen ones, or takes it away when chosen already; -1 ("any")
	/// clears them. The option's button shows whether it is chosen.
	/// </summary>
	public static void SetPositionToSearch(int position, GameObject button)
	{
		if (position == -1)
		{
			selectedPositions.Clear();
		}
		else if (!selectedPositions.Remove(position))
		{
			selectedPositions.Add(position);
		}
		selectedAmount[0] = selectedPositions.Count;

		// Re-tint every option of the modal: the chosen ones, or "any" when none is.
		foreach (Transform option in button.transform.parent)
		{
			Text optionText = option.GetComponentInChildren<Text>();
			bool chosen = option.name == "AnyBtn" ? selectedPositions.Count == 0
				: optionText != null && selectedPositions.Any(p => Helpers.GetPlayerPositionString(p) == optionText.text);
			Image image = option.GetComponent<Image>();
			if (image != null)
			{
				image.color = Helpers.HexToColour(chosen ? selectedColour : unselectedColour);
			}
		}
		SetFilterLabel("PositionSearch", selectedPositions.Count == 0 ? Translation.GetText("any")
			: string.Join(", ", selectedPositions.Select(p => Helpers.GetPlayerPositionString(p))));
	}

	public static void SetRoleToSearch(int role, string roleName)
	{
		roleID = role;
		SetFilterLabel("RoleSearch", roleName);
	}

	public static void SetNatToSearch(int nationality, string nationalityName)
	{
		natID = nationality;
		SetFilterLabel("NatSearch", nationalityName);
	}

	public static void SetCountryToSearch(int country, string countryName)
	{
		countryID = country;
		SetFilterLabel("CountrySearch", countryName);
	}

	/// <summary>Keeps the leagues of the country for the league filter, and opens that filter.</summary>
	public static void PopulateLeagues(int country)
	{
		leagues = Game.instance.g_LeagueData.Where(l => l.Value.AssociationID == country).ToDictionary(l => l.Key, l => l.Value);
		SetLeagueIdToSearch(0, Translation.GetText("any"));
		WireFilterButton("LeagueSearch", () => ModalController.Instance().ShowLeaguesModal(leagues));
	}

	public static void SetLeagueIdToSearch(int league, string leagueName)
	{
		leagueID = league;
		SetFilterLabel("LeagueSearch", leagueName);
	}

	/// <summary>Keeps the clubs of the league for the club filter, and opens that filter.</summary>
	public static void PopulateClubs(LeagueData league)
	{
		clubs = Game.instance.g_ClubData.Where(c => c.Value.LeagueDataID == league.LeagueID).ToDictionary(c => c.Key, c => c.Value);
		SetClubIdToSearch(0, Translation.GetText("any"));
		WireFilterButton("ClubSearch", () => ModalController.Instance().ShowClubsModal(clubs));
	}

	static void WireFilterButton(string filter, Action open)
	{
		Transform button = FilterButton(filter);
		if (button != null)
		{
			button.GetComponent<Button>().interactable = true;
			button.GetComponent<Button>().onClick.RemoveAllListeners();
			button.GetComponent<Button>().onClick.AddListener(() => open());
		}
	}

	public static void SetClubIdToSearch(int club, string clubName)
	{
		clubID = club;
		SetFilterLabel("ClubSearch", clubName);
	}

	public static void SetRatingToSearch(int min, int max)
	{
		minRating = min;
		maxRating = max;
		SetFilterLabel("RatingSearch", min + " - " + max);
	}

	/// <summary>An upper age of 35 means "35 and over".</summary>
	public static void SetAgeToSearch(int min, int max)
	{
		minAge = min;
		maxAge = max;
		SetFilterLabel("AgeSearch", min + " - " + max + (max == 35 ? "+" : string.Empty));
	}

	/// <summary>Values are in thousands.</summary>
	public static void SetValueToSearch(int min, int max)
	{
		minVal = min;
		maxVal = max;
		SetFilterLabel("ValueSearch", Helpers.GetValueText(min * 1000L, true) + " - " + Helpers.GetValueText(max * 1000L, true));
	}

	public static void SetTransferStatusToSearch(int status)
	{
		transferStatus = status;
	}

	/// <summary>
	/// Reorders the search results by a number column (Pos, PlayerRating, Value, Age, Nat), highest
	/// first, or the other way when it is sorted by that column already, and redraws them.
	/// </summary>
	public static void sortListByInt(string column, Dictionary<int, PlayerData> results)
	{
		Func<int, long> key;
		switch (column)
		{
			case "Pos":
				key = id => Player.GetPosition(id, true);
				break;
			case "Value":
				key = id => Player.GetValue(id, false, Game.instance.CurrentDate);
				break;
			case "Age":
				key = id => Player.GetAge(id);
				break;
			case "Nat":
				key = id => PlayerData.GetCountryDataID(id);
				break;
			default:
				key = id => Game.isInternational ? InternationalPlayer.GetOverallRating(id) : Player.GetRating(id);
				break;
		}
		Sort(column, results, false, ids => ids.OrderBy(key).ThenBy(id => id));
	}

	/// <summary>As sortListByInt, for a text column (PlayerName), A to Z first.</summary>
	public static void sortListByString(string column, Dictionary<int, PlayerData> results)
	{
		Sort(column, results, true, ids => ids.OrderBy(id => Player.GetName(id, false), StringComparer.CurrentCulture).ThenBy(id => id));
	}

	static void Sort(string column, Dictionary<int, PlayerData> results, bool ascendingFirst, Func<IEnumerable<int>, IEnumerable<int>> order)
	{
		sortAscending = column == sortColumn ? !sortAscending : ascendingFirst;
		sortColumn = column;
		List<int> ids = order(results.Keys).ToList();
		if (!sortAscending)
		{
			ids.Reverse();
		}
		// Refilled in the new order: the results list draws in the dictionary's order.
		List<KeyValuePair<int, PlayerData>> sorted = ids.Select(id => new KeyValuePair<int, PlayerData>(id, results[id])).ToList();
		results.Clear();
		foreach (KeyValuePair<int, PlayerData> entry in sorted)
		{
			results.Add(entry.Key, entry.Value);
		}
		PlayerSearchScreenInt.redraw = true;
	}
}

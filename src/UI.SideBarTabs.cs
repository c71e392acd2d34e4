/*
 * Keeps the side bar's competition tabs and secondary side bars in step with the game state.
 * DrawCompTabs labels and wires the league tab, four domestic cup tabs and one tab per continental
 * competition. A domestic cup tab is shown only when that cup exists for the given country.
 * Continental tabs are matched to competitions by their position in the enumeration of
 * g_continentalCompetitions, and SetContinentalCompTabsSelected relies on that same order to
 * highlight a tab. ToggleSideBarTabs and HideSelectedSubMenu switch the bars held in
 * secondSideBars, and ToggleSideBarTabs also records the chosen bar in currentSideBar.
 */
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public partial class UI : MonoBehaviour
{
	/// <summary>
	/// Both branches do the same work, except that the desktop branch also hides ContinentalCup1
	/// when there is exactly one continental competition.
	/// </summary>
	void DrawCompTabs(int countryID, int leagueID)
	{
		if (Game.isDesktop)
		{
			Button leagueTab = sideBar.transform.Find("CompetitionTabs/LeagueTab").GetComponent<Button>();

			leagueTab.transform.Find("Text").GetComponent<Text>().text = Helpers.getCompetitionName(Competition.COMPETITON_LEAGUE, leagueID, countryID);
			// Clearing first means a redraw for another country or league replaces the old handler
			// instead of adding a second one that would also fire on click.
			leagueTab.onClick.RemoveAllListeners();
			leagueTab.onClick.AddListener(delegate { ChangeScreen(ScreenTypes.LEAGUE, leagueID); });

			Transform cupObj = sideBar.transform.Find("CompetitionTabs/CupTab");

			// Cup indexes 0 to 3 map in order to CupTab, CupTab2, ShieldTab and SuperCupTab, and
			// the tab for a cup that does not exist is hidden so it cannot be clicked.
			if (Cup.Exists(countryID, 0))
			{
				cupObj.Find("Text").GetComponent<Text>().text = Helpers.getCompetitionName(Competition.COMPETITION_CUP, 0, countryID);
				cupObj.GetComponent<Button>().onClick.RemoveAllListeners();
				// GetCup runs inside the delegate, so the cup is looked up when the tab is
				// clicked, not when the tab is drawn.
				cupObj.GetComponent<Button>().onClick.AddListener(delegate { ChangeScreen(ScreenTypes.CUP, Game.instance.g_season.GetCup(countryID, 0)); });
				cupObj.gameObject.SetActive(true);
			}
			else
			{
				cupObj.gameObject.SetActive(false);
			}

			Transform cupObj2 = sideBar.transform.Find("CompetitionTabs/CupTab2");
			if (Cup.Exists(countryID, 1))
			{
				cupObj2.Find("Text").GetComponent<Text>().text = Helpers.getCompetitionName(Competition.COMPETITION_CUP, 1, countryID);
				cupObj2.GetComponent<Button>().onClick.RemoveAllListeners();
				cupObj2.GetComponent<Button>().onClick.AddListener(delegate { ChangeScreen(ScreenTypes.CUP, Game.instance.g_season.GetCup(countryID, 1)); });
				cupObj2.gameObject.SetActive(true);
			}
			else
			{
				cupObj2.gameObject.SetActive(false);
			}

			Transform cupObj3 = sideBar.transform.Find("CompetitionTabs/ShieldTab");
			if (Cup.Exists(countryID, 2))
			{
				cupObj3.Find("Text").GetComponent<Text>().text = Helpers.getCompetitionName(Competition.COMPETITION_CUP, 2, countryID);
				cupObj3.GetComponent<Button>().onClick.RemoveAllListeners();
				cupObj3.GetComponent<Button>().onClick.AddListener(delegate { ChangeScreen(ScreenTypes.CUP, Game.instance.g_season.GetCup(countryID, 2)); });
				cupObj3.gameObject.SetActive(true);
			}
			else
			{
				cupObj3.gameObject.SetActive(false);
			}

			Transform cupObj4 = sideBar.transform.Find("CompetitionTabs/SuperCupTab");
			if (Cup.Exists(countryID, 3))
			{
				cupObj4.Find("Text").GetComponent<Text>().text = Helpers.getCompetitionName(Competition.COMPETITION_CUP, 3, countryID);
				cupObj4.GetComponent<Button>().onClick.RemoveAllListeners();
				cupObj4.GetComponent<Button>().onClick.AddListener(delegate { ChangeScreen(ScreenTypes.CUP, Game.instance.g_season.GetCup(countryID, 3)); });
				cupObj4.gameObject.SetActive(true);
			}
			else
			{
				cupObj4.gameObject.SetActive(false);
			}

			// i is the slot number: the n-th competition in the dictionary's enumeration goes to
			// child ContinentalCup{n}. Transform.Find returns null for a missing child, so each
			// competition needs a matching child for the chained calls to work.
			int i = 0;
			foreach (ContinentalComp comp in Game.instance.g_continentalCompetitions.Values)
			{
				// Copied into a local so each delegate carries this competition's own id.
				int compId = comp.competitionid;

				sideBar.transform.Find("CompetitionTabs/ContinentalCup" + i).gameObject.SetActive(true);
				sideBar.transform.Find("CompetitionTabs/ContinentalCup" + i).GetComponent<Button>().onClick.RemoveAllListeners();
				sideBar.transform.Find("CompetitionTabs/ContinentalCup" + i).GetComponent<Button>().onClick.AddListener(delegate { ChangeScreen(ScreenTypes.CONTINENTAL_CUP, new ContinentalCompScreenStackOpts() { CompID = compId }); });
				sideBar.transform.Find("CompetitionTabs/ContinentalCup" + i + "/Text").GetComponent<Text>().text = ContinentalComp.GetName(compId);

				i++;
			}

			// The loop only turns slots on, so unused slots are hidden here. For example, with one
			// competition the loop fills ContinentalCup0 and the next check hides ContinentalCup1.
			if (Game.instance.g_continentalCompetitions.Count == 0)
			{
				sideBar.transform.Find("CompetitionTabs/ContinentalCup0").gameObject.SetActive(false);
			}

			if (Game.instance.g_continentalCompetitions.Count == 1)
			{
				sideBar.transform.Find("CompetitionTabs/ContinentalCup1").gameObject.SetActive(false);
			}
		}
		else
		{
			// Same steps as the desktop branch, except that only ContinentalCup0 is hidden, and
			// only when there are no continental competitions.
			Button leagueTab = sideBar.transform.Find("CompetitionTabs/LeagueTab").GetComponent<Button>();

			leagueTab.transform.Find("Text").GetComponent<Text>().text = Helpers.getCompetitionName(Competition.COMPETITON_LEAGUE, leagueID, countryID);
			leagueTab.onClick.RemoveAllListeners();
			leagueTab.onClick.AddListener(delegate { ChangeScreen(ScreenTypes.LEAGUE, leagueID); });

			Transform cupObj = sideBar.transform.Find("CompetitionTabs/CupTab");

			if (Cup.Exists(countryID, 0))
			{
				cupObj.Find("Text").GetComponent<Text>().text = Helpers.getCompetitionName(Competition.COMPETITION_CUP, 0, countryID);
				cupObj.GetComponent<Button>().onClick.RemoveAllListeners();
				cupObj.GetComponent<Button>().onClick.AddListener(delegate { ChangeScreen(ScreenTypes.CUP, Game.instance.g_season.GetCup(countryID, 0)); });
				cupObj.gameObject.SetActive(true);
			}
			else
			{
				cupObj.gameObject.SetActive(false);
			}

			Transform cupObj2 = sideBar.transform.Find("CompetitionTabs/CupTab2");
			if (Cup.Exists(countryID, 1))
			{
				cupObj2.Find("Text").GetComponent<Text>().text = Helpers.getCompetitionName(Competition.COMPETITION_CUP, 1, countryID);
				cupObj2.GetComponent<Button>().onClick.RemoveAllListeners();
				cupObj2.GetComponent<Button>().onClick.AddListener(delegate { ChangeScreen(ScreenTypes.CUP, Game.instance.g_season.GetCup(countryID, 1)); });
				cupObj2.gameObject.SetActive(true);
			}
			else
			{
				cupObj2.gameObject.SetActive(false);
			}

			Transform cupObj3 = sideBar.transform.Find("CompetitionTabs/ShieldTab");
			if (Cup.Exists(countryID, 2))
			{
				cupObj3.Find("Text").GetComponent<Text>().text = Helpers.getCompetitionName(Competition.COMPETITION_CUP, 2, countryID);
				cupObj3.GetComponent<Button>().onClick.RemoveAllListeners();
				cupObj3.GetComponent<Button>().onClick.AddListener(delegate { ChangeScreen(ScreenTypes.CUP, Game.instance.g_season.GetCup(countryID, 2)); });
				cupObj3.gameObject.SetActive(true);
			}
			else
			{
				cupObj3.gameObject.SetActive(false);
			}

			Transform cupObj4 = sideBar.transform.Find("CompetitionTabs/SuperCupTab");
			if (Cup.Exists(countryID, 3))
			{
				cupObj4.Find("Text").GetComponent<Text>().text = Helpers.getCompetitionName(Competition.COMPETITION_CUP, 3, countryID);
				cupObj4.GetComponent<Button>().onClick.RemoveAllListeners();
				cupObj4.GetComponent<Button>().onClick.AddListener(delegate { ChangeScreen(ScreenTypes.CUP, Game.instance.g_season.GetCup(countryID, 3)); });
				cupObj4.gameObject.SetActive(true);
			}
			else
			{
				cupObj4.gameObject.SetActive(false);
			}

			int i = 0;
			foreach (ContinentalComp comp in Game.instance.g_continentalCompetitions.Values)
			{
				int compId = comp.competitionid;

				sideBar.transform.Find("CompetitionTabs/ContinentalCup" + i).gameObject.SetActive(true);
				sideBar.transform.Find("CompetitionTabs/ContinentalCup" + i).GetComponent<Button>().onClick.RemoveAllListeners();
				sideBar.transform.Find("CompetitionTabs/ContinentalCup" + i).GetComponent<Button>().onClick.AddListener(delegate { ChangeScreen(ScreenTypes.CONTINENTAL_CUP, new ContinentalCompScreenStackOpts() { CompID = compId }); });
				sideBar.transform.Find("CompetitionTabs/ContinentalCup" + i + "/Text").GetComponent<Text>().text = ContinentalComp.GetName(compId);

				i++;
			}

			if (Game.instance.g_continentalCompetitions.Count == 0)
			{
				sideBar.transform.Find("CompetitionTabs/ContinentalCup0").gameObject.SetActive(false);
			}
		}
	}

	public void HideSelectedSubMenu()
	{
		// Looks up the bar for every SecondSideBars value and deactivates it, so afterwards no
		// secondary bar is active.
		foreach (SecondSideBars tab in System.Enum.GetValues(typeof(SecondSideBars)))
		{
			secondSideBars[tab].SetActive(false);
		}
	}

	/// <summary>
	/// A null selectedTabs never equals a value, so every bar is deactivated and currentSideBar
	/// keeps its previous value. The cast below runs only after a match, so it never sees null.
	/// </summary>
	void ToggleSideBarTabs(SecondSideBars? selectedTabs)
	{
		if (!Game.isDesktop)
		{
			foreach (SecondSideBars tab in System.Enum.GetValues(typeof(SecondSideBars)))
			{
				if (selectedTabs == tab)
				{
					secondSideBars[tab].SetActive(true);
					currentSideBar = (SecondSideBars)selectedTabs;
				}
				else
				{
					secondSideBars[tab].SetActive(false);
				}
			}
		}
		else
		{
			// On desktop no secondary bar is shown, not even the selected one, but currentSideBar
			// is still updated.
			foreach (SecondSideBars tab in System.Enum.GetValues(typeof(SecondSideBars)))
			{
				if (selectedTabs == tab)
				{
					secondSideBars[tab].SetActive(false);
					currentSideBar = (SecondSideBars)selectedTabs;
				}
				else
				{
					secondSideBars[tab].SetActive(false);
				}
			}
		}
	}

	/// <summary>
	/// Finds the competition's position using the same enumeration order as DrawCompTabs, so i
	/// names the same ContinentalCup slot. If compID is absent, i ends at the count; for example,
	/// two competitions give ContinentalCup2, a slot the draw step never filled.
	/// </summary>
	public void SetContinentalCompTabsSelected(int compID)
	{
		int i = 0;
		foreach (ContinentalComp comp in Game.instance.g_continentalCompetitions.Values)
		{
			if (compID == comp.competitionid)
			{
				break;
			}
			i++;
		}

		// Only the non-desktop layout highlights the tab, through the TabsBlue component on the
		// CompTabs secondary bar.
		if (!Game.isDesktop)
		{
			secondSideBars[SecondSideBars.CompTabs].GetComponent<TabsBlue>().TabSelected(secondSideBars[SecondSideBars.CompTabs].transform.Find("ContinentalCup" + i).gameObject);
		}
	}
}

using System;
using System.Collections;
using UnityEngine;

public partial class UI : MonoBehaviour
{
	/// <summary>
	/// The club game's screens by what the mobile menus call them: their ids in
	/// Constants.ScreenNames. Inside UI this name hides UnityEngine.Screen, so the display size
	/// that UI reads is passed on from there.
	/// </summary>
	public static class Screen
	{
		public const int OfficeFinances = (int)Constants.ScreenNames.FINANCES;
		public const int NewsFeed = (int)Constants.ScreenNames.OVERVIEW;
		public const int Squad = (int)Constants.ScreenNames.SQUAD;
		public const int Transfers = (int)Constants.ScreenNames.TRANSFER_TARGETS;
		public const int StadiumFacility = (int)Constants.ScreenNames.STADIUM;
		public const int Shop = (int)Constants.ScreenNames.SHOP;
		public const int Tactics = (int)Constants.ScreenNames.TACTICS;
		public const int CompetitionsOverview = (int)Constants.ScreenNames.LEAGUE_TABLES;
		public const int Schedule = (int)Constants.ScreenNames.SCHEDULE;
		public const int TrainingFacility = (int)Constants.ScreenNames.TRAINING;
		public const int Manager = (int)Constants.ScreenNames.MANAGER_SCREEN;
		public const int YouthFacility = (int)Constants.ScreenNames.YOUTH;
		public const int ScoutingFacility = (int)Constants.ScreenNames.SCOUTING;
		public const int ClubLeagueProfile = (int)Constants.ScreenNames.CLUB_TRANSFERS;
		public const int WorldSearch = (int)Constants.ScreenNames.CLUB_SEARCH;
		public const int ClubSearch = (int)Constants.ScreenNames.PLAYER_SEARCH;
		public const int CommunityLinks = (int)Constants.ScreenNames.YOUR_FILES;
		public const int FacilitiesOverview = (int)Constants.ScreenNames.FACILITIES;
		public const int ClubTransfers = (int)Constants.ScreenNames.MANAGER_PROFILE;

		public static int width
		{
			get { return UnityEngine.Screen.width; }
		}

		public static int height
		{
			get { return UnityEngine.Screen.height; }
		}
	}

	public enum ScreenIndex
	{
		TRAINING_SCREEN = (int)Constants.ScreenNames.TRAINING
	}

	// The screens the matchday flow moves to.
	public const int SCREEN_TACTICS = (int)Constants.ScreenNames.TACTICS;
	public const int SCREEN_MATCHPREVIEW = (int)Constants.ScreenNames.MATCHPREVIEW;
	public const int SCREEN_MATCHREPORT = (int)Constants.ScreenNames.MATCHREPORT;
	public const int SCREEN_INBOX_RESULTS = (int)Constants.ScreenNames.MATCHDAY_VIEW;
	public const int SCREEN_INTER_TACTICS = (int)Constants.ScreenIDs.Tactics;
	public const int SCREEN_INTER_MATCHPREVIEW = (int)Constants.ScreenIDs.MatchPreview;
	public const int SCREEN_INTER_MATCHREPORT = (int)Constants.ScreenIDs.MatchReport;
	public const int SCREEN_INTER_INBOX_RESULTS = (int)Constants.ScreenIDs.MatchDayFix;
	// The knockouts go on: the competition screen. The end of the tournament, won or lost: the end
	// screen, which names the winner.
	public const int SCREEN_INTER_CUP_STAGE = (int)Constants.ScreenIDs.Comps;
	public const int SCREEN_INTER_WIN = (int)Constants.ScreenIDs.EndSeason;
	public const int SCREEN_INTER_LOSE = (int)Constants.ScreenIDs.EndSeason;

	// The club picker, found by its name "ClubPickerScreen", and the world view behind it: the
	// club game's screens that Constants.ScreenNames leaves out.
	const int CLUB_PICKER = 2;
	const int CLUB_PICKER_WORLD = 22;

	public void ChangeScreen(int screenID)
	{
		ChangeScreen(screenID, null);
	}

	public void CheckForAndCreateScreenIfNeeded(int screenID)
	{
		if (!screens.ContainsKey(screenID))
		{
			CreateScreen(screenID);
		}
	}

	/// <summary>
	/// Builds a club game screen (a Constants.ScreenNames id or a club picker's; 0 is the start
	/// screen) from its prefab under the game canvas, keeps its component in its field and
	/// registers it.
	/// </summary>
	public void CreateScreen(int screenID)
	{
		bool clubPicker = screenID == CLUB_PICKER || screenID == CLUB_PICKER_WORLD;
		if (screenID == (int)Constants.ScreenNames.TOP_BAR || !(clubPicker || Enum.IsDefined(typeof(Constants.ScreenNames), screenID)))
		{
			Debug.LogError("Screen ID '" + screenID + "' is not a screen of Constants.ScreenNames");
			return;
		}

		GameObject screen = null;
		T Add<T>(string name)
		{
			string prefab = "Screens/" + name + (Game.isDesktop ? "_Desktop" : "_Mobile");
			screen = Instantiate(Resources.Load<GameObject>(prefab), gameCanvas.transform, false);
			screen.name = name;
			return screen.GetComponent<T>();
		}

		switch ((Constants.ScreenNames)screenID)
		{
			case Constants.ScreenNames.MAIN_MENU: Add<Transform>("MainMenu"); break;
			case Constants.ScreenNames.FINANCES: financeScreen = Add<FinanceScreen>("financeScreen"); break;
			case Constants.ScreenNames.INBOX: inboxScreen = Add<InboxScreen>("inboxScreen"); break;
			case Constants.ScreenNames.OVERVIEW: overviewScreen = Add<OverviewScreen>("overviewScreen"); break;
			case Constants.ScreenNames.SQUAD: squadScreen = Add<Squad>("squadScreen"); break;
			case Constants.ScreenNames.TRANSFER_TARGETS: transferScreen = Add<TransferScreen>("transferScreen"); break;
			case Constants.ScreenNames.STADIUM: stadiumScreen = Add<StadiumScreen>("stadiumScreen"); break;
			case Constants.ScreenNames.SHOP: shopScreen = Add<ShopScreen>("shopScreen"); break;
			case Constants.ScreenNames.TACTICS: tacticsScreen = Add<TacticsScreen>("tacticsScreen"); break;
			case Constants.ScreenNames.LEAGUE_TABLES: leagueTablesScreen = Add<LeagueTablesScreen>("leagueTablesScreen"); break;
			case Constants.ScreenNames.SCHEDULE: scheduleScreen = Add<ScheduleScreen>("scheduleScreen"); break;
			case Constants.ScreenNames.MATCHPREVIEW: matchPreviewScreen = Add<MatchPreviewScreen>("matchPreviewScreen"); break;
			case Constants.ScreenNames.TRAINING: trainingScreen = Add<TrainingScreen>("trainingScreen"); break;
			case Constants.ScreenNames.MATCHREPORT: matchReportScreen = Add<MatchReportScreen>("matchReportScreen"); break;
			case Constants.ScreenNames.MANAGER_SCREEN: managerScreen = Add<ManagerScreen>("managerScreen"); break;
			case Constants.ScreenNames.YOUTH: youthScreen = Add<YouthScreen>("youthScreen"); break;
			case Constants.ScreenNames.MEDICAL: medicalScreen = Add<MedicalScreen>("medicalScreen"); break;
			case Constants.ScreenNames.CLUB_LIST: clubListScreen = Add<ClubListScreen>("clubListScreen"); break;
			case Constants.ScreenNames.CUP_DRAW: cupDrawScreen = Add<CupDrawScreen>("cupDrawScreen"); break;
			case Constants.ScreenNames.SCOUTING: scoutScreen = Add<ScoutScreen>("scoutScreen"); break;
			case Constants.ScreenNames.CONTINENTAL_COMPETITION: continentalCompScreen = Add<ContinentalCompScreen>("continentalCompScreen"); break;
			case Constants.ScreenNames.CLUB_TRANSFERS: searchScreen = Add<ClubSearchScreen>("clubSearchScreen"); break;
			case Constants.ScreenNames.CLUB_SEARCH: clubWorldScreen = Add<ClubWorldScreen>("clubWorldScreen"); break;
			case Constants.ScreenNames.PLAYER_SEARCH: searchClubScreen = Add<SearchClubScreen>("searchClubScreen"); break;
			case Constants.ScreenNames.PLAYER_COMPARE: playerCompareScreen = Add<PlayerCompareScreen>("playerCompareScreen"); break;
			case Constants.ScreenNames.UNMANAGED_SQUAD: unmanagedSquadScreen = Add<Squad>("unmanagedSquadScreen"); break;
			case Constants.ScreenNames.UNMANAGED_SCHEDULE: unmanagedScheduleScreen = Add<ScheduleScreen>("unmanagedClubScheduleScreen"); break;
			case Constants.ScreenNames.UNMANAGED_TRANSFERS: unmanagedTransfersScreen = Add<ClubTransfersScreen>("unmanagedTransfersScreen"); break;
			case Constants.ScreenNames.UNMANAGED_STADIUM: unmanagedStadiumScreen = Add<StadiumScreen>("unmanagedStadiumScreen"); break;
			// The opposing club's overview is the overview screen drawn for that club.
			case Constants.ScreenNames.OPPONENT_OVERVIEW: overviewScreen = Add<OverviewScreen>("opponentOverviewScreen"); break;
			case Constants.ScreenNames.MATCHDAY_VIEW: matchdayResultsFixturesScreen = Add<MatchdayResultsFixturesScreen>("matchdayResultsFixturesScreen"); break;
			case Constants.ScreenNames.NATIONS_CUP_5: cupScreen = Add<CupScreen>("cupScreen"); break;
			case Constants.ScreenNames.YOUR_FILES: communityScreen = Add<CommunityScreen>("communityScreen"); break;
			case Constants.ScreenNames.FACILITIES: faciltiiesOverviewScreen = Add<FacilitiesOverviewScreen>("facilitiesOverviewScreen"); break;
			case Constants.ScreenNames.MANAGER_PROFILE: clubTransfersScreen = Add<ClubTransfersScreen>("clubTransfersScreen"); break;
			default:
				if (screenID == CLUB_PICKER)
				{
					clubPickerScreen = Add<ClubPickerScreen>("ClubPickerScreen");
				}
				else
				{
					Add<Transform>(screenID == CLUB_PICKER_WORLD ? "ClubPickerWorldScreen" : ((Constants.ScreenNames)screenID).ToString());
				}
				break;
		}

		screens.Add(screenID, screen);
		if (!screenStartPos.ContainsKey(screenID))
		{
			screenStartPos.Add(screenID, screen.transform.localPosition);
		}
	}

	/// <summary>
	/// Builds the club game's screens that are not built yet, one a frame, and keeps them hidden
	/// until they are changed to, so that changing screens later does not wait for them.
	/// </summary>
	IEnumerator LoadAllScreensIntoMemory()
	{
		foreach (int screenID in Enum.GetValues(typeof(Constants.ScreenNames)))
		{
			yield return null;
			if (screenID != (int)Constants.ScreenNames.MAIN_MENU && screenID != (int)Constants.ScreenNames.TOP_BAR && !screens.ContainsKey(screenID))
			{
				CreateScreen(screenID);
				screens[screenID].SetActive(false);
			}
		}
	}

	/// <summary>Creates an overlay element when there is none yet.</summary>
	public void CheckForOverlayElement(Constants.OverlayElement ID)
	{
		switch (ID)
		{
			case Constants.OverlayElement.SIDE_BAR:
				if (sideBar == null)
				{
					CreateOverlayElement(ID);
				}
				break;
			case Constants.OverlayElement.TOP_BAR:
				if (topBar == null)
				{
					CreateOverlayElement(ID);
				}
				break;
			case Constants.OverlayElement.MODAL_CONTROLLER:
				if (modalController == null)
				{
					// A modal controller the scene already holds is used rather than a second one.
					ModalController existing = (ModalController)FindObjectOfType(typeof(ModalController));
					if (existing != null)
					{
						modalController = existing.gameObject;
					}
					else
					{
						CreateOverlayElement(ID);
					}
				}
				break;
		}
	}

	/// <summary>
	/// Builds the club game's side bar (with its second bars of tabs), top bar or modal controller
	/// under the overlay canvas and keeps it in its field.
	/// </summary>
	public void CreateOverlayElement(Constants.OverlayElement ID)
	{
		string platform = Game.isDesktop ? "_Desktop" : "_Mobile";
		switch (ID)
		{
			case Constants.OverlayElement.SIDE_BAR:
				sideBar = Instantiate(Resources.Load<GameObject>("CanvasPrefabs/SideBar" + platform), overlayCanvas.transform, false);
				sideBar.name = "SideBar";
				secondSideBars.Clear();
				foreach (SecondSideBars bar in Enum.GetValues(typeof(SecondSideBars)))
				{
					string barName = bar == SecondSideBars.CompTabs ? "CompetitionTabs" : bar == SecondSideBars.TransferTabs ? "TransfersTabs"
						: bar == SecondSideBars.SettingsTab ? "SettingsTabs" : bar.ToString();
					secondSideBars.Add(bar, sideBar.transform.Find(barName).gameObject);
				}
				break;
			case Constants.OverlayElement.TOP_BAR:
				topBar = Instantiate(Resources.Load<GameObject>("CanvasPrefabs/TopBar" + platform), overlayCanvas.transform, false);
				topBar.name = "TopBar";
				break;
			case Constants.OverlayElement.MODAL_CONTROLLER:
				modalController = Instantiate(Resources.Load<GameObject>("ModalController"), overlayCanvas.transform, false);
				modalController.name = "ModalController";
				// The prefab's controller, with the prefab of the panel behind its modals.
				ModalController controller = modalController.GetComponent<ModalController>();
				if (controller.modalPanel == null)
				{
					controller.modalPanel = Resources.Load<GameObject>("ModalPanel");
				}
				break;
		}
	}
}

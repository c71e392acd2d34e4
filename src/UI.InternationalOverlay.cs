/*
 * Runs the overlay for the international game mode: the top bar, the side bar, the loading spinner
 * and the drawing of each screen. DesktopAddOverlayOnclicksInter wires the navigation buttons to
 * ChangeScreenInternational. ScreenSpecificsInternational picks a drawer by screen ID and unpacks
 * that screen's options object, and OverlaySpecificsInternational decides which bars are visible
 * for the same ID. The calendar, currency and loading helpers refresh top-bar and spinner widgets.
 * ContinueButtonClickInt runs the game's Continue step as an async coroutine while the Continue
 * button is locked. Many methods read InternationalGame.Instance.ManagedClub[0], so a managed club
 * must exist before they run.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;
using SimpleJSON;
using SEnd;
using System;
using mpCore;
using UnityEngine.Events;
using System.Globalization;
using System.Linq;
using CielaSpike;



public partial class UI : MonoBehaviour
{
	////////////////////////////////////////////////////////////////////////////
	//Global constants and references
	///////////////////////////////////////////////////////////////////////////
	public enum SecondSideBars { ClubTabs, FacilitiesTabs, CompTabs, TransferTabs, ShopTabs, SettingsTab, SearchTabs, OppClubTabs, CommunityTabs }
	/// <summary>
	/// Screen GameObjects keyed by the int value of Constants.ScreenIDs, shared by every UI
	/// instance because the field is static.
	/// </summary>
	public static Dictionary<int, GameObject> screens = new Dictionary<int, GameObject>();
	public static Dictionary<Constants.ScreenBottomBars, GameObject> bottomBars = new Dictionary<Constants.ScreenBottomBars, GameObject>();
	public static Dictionary<SecondSideBars, GameObject> secondSideBars = new Dictionary<SecondSideBars, GameObject>();
	private static bool isFirstDraw = true;

	///////////////////////////////////////////////////////////////////////////
	//international
	///////////////////////////////////////////////////////////////////////////

	public void DesktopAddOverlayOnclicksInter()
	{
		// This is read once here and used further down to fill the team name and flag in the top
		// bar.
		int managedClubID = InternationalGame.Instance.ManagedClub[0].ClubID;

		//Top Bar
		Button continueBtn = topBarInt.transform.Find( "ContinueBtn" ).GetComponent<Button>();
		// Each button has its listeners cleared before one is added, so calling this method again
		// rebinds the buttons instead of stacking duplicate handlers.
		continueBtn.onClick.RemoveAllListeners();
		continueBtn.onClick.AddListener( () =>
			{
				// The coroutine is started on InternationalGame rather than on this component.
				InternationalGame.Instance.StartCoroutine( ContinueButtonClickInt(continueBtn) );
			} );

		Button overviewBtn = overlayCanvas.transform.Find( "TopBar/Home" ).GetComponent<Button>();
		overviewBtn.onClick.RemoveAllListeners();
		overviewBtn.onClick.AddListener( () =>
			{
				ChangeScreenInternational( (int)Constants.ScreenIDs.Overview, false );
			} );

		Button creditsBtn = overlayCanvas.transform.Find( "TopBar/CurrencyBar/SMCredits" ).GetComponent<Button>();
		creditsBtn.onClick.RemoveAllListeners();
		creditsBtn.onClick.AddListener(	() => 
			{
				ModalController.Instance().ShowInternationalCreditShopModal();
			} );

		//Side Bar
		Button overviewBtn3 = sideBar.transform.Find( "Menu/Panel/Overview" ).GetComponent<Button>();
		overviewBtn3.onClick.RemoveAllListeners();
		overviewBtn3.onClick.AddListener( () => 
			{
				ChangeScreenInternational( (int)Constants.ScreenIDs.Overview, false );
			} );

		Button compsBtn = sideBar.transform.Find( "Menu/Panel/Competitions" ).GetComponent<Button>();
		compsBtn.onClick.RemoveAllListeners();
		compsBtn.onClick.AddListener( () => 
			{
				ChangeScreenInternational( (int)Constants.ScreenIDs.Comps );
			} );

		Button squadBtn = sideBar.transform.Find( "Menu/Panel/Squad" ).GetComponent<Button>();
		squadBtn.onClick.RemoveAllListeners();
		squadBtn.onClick.AddListener( () => 
			{
				ChangeScreenInternational( (int)Constants.ScreenIDs.Squad, false );
			} );

		Button tacticsBtn = sideBar.transform.Find( "Menu/Panel/Tactics" ).GetComponent<Button>();
		tacticsBtn.onClick.RemoveAllListeners();
		tacticsBtn.onClick.AddListener( () => 
			{
				ChangeScreenInternational( (int)Constants.ScreenIDs.Tactics, false );
			} );

		Button scheduleBtn = sideBar.transform.Find( "Menu/Panel/Schedule" ).GetComponent<Button>();
		scheduleBtn.onClick.RemoveAllListeners();
		scheduleBtn.onClick.AddListener( () => 
			{
				ChangeScreenInternational( (int)Constants.ScreenIDs.Schedule, false );
			} );
		
		Button settingsBtn = sideBar.transform.Find( "Menu/Panel/Settings" ).GetComponent<Button>();
		settingsBtn.onClick.RemoveAllListeners();
		settingsBtn.onClick.AddListener( () => 
			{
				ModalController.Instance().ShowSettingsModal();
			} );

		// The calendar widget leads to the same schedule screen as the side-bar Schedule button.
		Button gameDateBtn = topBarInt.transform.Find( "GameCalendar" ).GetComponent<Button>();
		gameDateBtn.onClick.RemoveAllListeners();
		gameDateBtn.onClick.AddListener( () =>
			{
				ChangeScreenInternational( (int)Constants.ScreenIDs.Schedule, false );
			} );

		//Translations
		sideBar.transform.Find( "Menu/Panel/Overview/Text" ).GetComponent<Text>().text = Translation.GetText( "overview" );
		sideBar.transform.Find( "Menu/Panel/Squad/Text" ).GetComponent<Text>().text = Translation.GetText( "squad" );
		sideBar.transform.Find( "Menu/Panel/Tactics/Text" ).GetComponent<Text>().text = Translation.GetText( "tactics" );
		sideBar.transform.Find( "Menu/Panel/Schedule/Text" ).GetComponent<Text>().text = Translation.GetText( "schedule" );
		sideBar.transform.Find( "Menu/Panel/Competitions/Text" ).GetComponent<Text>().text = Translation.GetText( "competitions" );
		sideBar.transform.Find( "Menu/Panel/Settings/Text" ).GetComponent<Text>().text = Translation.GetText( "settings" );


		Button overviewBtn2 = topBarInt.transform.Find( "PageName" ).GetComponent<Button>();
		overviewBtn2.onClick.RemoveAllListeners();
		overviewBtn2.onClick.AddListener( () =>
			{
				ChangeScreenInternational( (int)Constants.ScreenIDs.Overview, false );
			} );

		// These are bound to Overview here, but ScreenSpecificsInternational rebinds TeamName and
		// TeamLogo to Squad on every screen it draws.
		Button overviewBtn4 = topBarInt.transform.Find( "TeamLogo" ).GetComponent<Button>();
		overviewBtn4.onClick.RemoveAllListeners();
		overviewBtn4.onClick.AddListener( () =>
			{
				ChangeScreenInternational( (int)Constants.ScreenIDs.Overview, false );
			} );

		Button overviewBtn5 = topBarInt.transform.Find( "TeamName" ).GetComponent<Button>();
		overviewBtn5.onClick.RemoveAllListeners();
		overviewBtn5.onClick.AddListener( () =>
			{
				ChangeScreenInternational( (int)Constants.ScreenIDs.Overview, false );
			} );

		// This listener is cleared before it is added too, so repeated calls keep a single
		// BackButton handler.
		var backButton = sideBar.transform.Find( "Menu/Panel/BackBtn" ).gameObject;
		backButton.GetComponent<Button>().onClick.RemoveAllListeners();
		backButton.GetComponent<Button>().onClick.AddListener( () =>
			{ 
				BackButton();
			} );


		// The flag is looked up from the country code of the managed club's ID.
		topBarInt.transform.Find( "TeamName" ).GetComponent<Text>().text = InternationalClub.GetName( managedClubID );
		topBarInt.transform.Find( "TeamLogo/TeamLogo-Img" ).GetComponent<Image>().sprite = ImageController.GetCountryFlag( CountryData.GetCode( managedClubID ) );
	}

	public void DrawClubScreenInternational( int clubID )
	{
		// Your own club opens the managed Squad screen; any other club opens the opposition squad
		// view.
		if( clubID == InternationalGame.Instance.ManagedClub[0].ClubID )
			ChangeScreenInternational( (int)Constants.ScreenIDs.Squad);
		else
		{
			// This is stored before the screen change so that the OppSquad drawing and the
			// schedule button below can both use it.
			oppClubID = clubID;
			ChangeScreenInternational ((int)Constants.ScreenIDs.OppSquad, new SquadScreenStackOpts () {
			clubID = clubID
		});
			screens[(int)Constants.ScreenIDs.OppSquad].transform.Find( "oppScheduleScreen" ).gameObject.SetActive( true );
			screens[(int)Constants.ScreenIDs.OppSquad].transform.Find( "oppScheduleScreen" ).GetComponent<Button>().onClick.RemoveAllListeners();
			screens[(int)Constants.ScreenIDs.OppSquad].transform.Find( "oppScheduleScreen" ).GetComponent<Button>().onClick.AddListener( () =>
				{
					// oppClubID is read when the button is clicked, not when the listener is
					// added, so it uses whatever club ID was stored most recently.
					ChangeScreenInternational( (int)Constants.ScreenIDs.ScheduleOpp, oppClubID );
				} );
			screens[(int)Constants.ScreenIDs.OppSquad].transform.Find( "oppScheduleScreen/Text" ).GetComponent<Text>().text = Translation.GetText( "schedule" );
		}
	}

	public void ShowPlayerPageInt( int playerID )
	{
		ModalController.Instance().ShowPlayerProfileModalInt( playerID );
	}

	/// <summary>
	/// The opts argument has a different type per screen: a typed StackOpts subclass for most
	/// screens, and a boxed int club ID for ScheduleOpp and TransferSearch.
	/// </summary>
	private void ScreenSpecificsInternational( int screenID, object opts )
	{
		// This defaults to the managed club. The OppSquad and ScheduleOpp cases overwrite it so
		// that the top bar at the end shows the viewed club.
		int club = InternationalGame.Instance.ManagedClub[0].ClubID;
		if( Game.isDesktop )
		{
			GameObject.Find( "OverlayCanvas" ).transform.Find( "SideBar/Menu/Panel/BackBtn" ).gameObject.SetActive( true );
		}
		else
		{
		}

		// This runs on every screen draw and replaces whatever TeamName and TeamLogo handlers were
		// there before, so both lead to Squad.
		topBarInt.transform.Find( "TeamName" ).GetComponent<Button>().onClick.RemoveAllListeners();
		topBarInt.transform.Find( "TeamName" ).GetComponent<Button>().onClick.AddListener( () =>
			{
				ChangeScreenInternational( (int)Constants.ScreenIDs.Squad );
			} );

		topBarInt.transform.Find( "TeamLogo" ).GetComponent<Button>().onClick.RemoveAllListeners();
		topBarInt.transform.Find( "TeamLogo" ).GetComponent<Button>().onClick.AddListener( () =>
			{
				ChangeScreenInternational( (int)Constants.ScreenIDs.Squad );
			} );
		
		
		switch( screenID )
		{
		case (int)Constants.ScreenIDs.Overview:
			overviewScreenInt.DrawOverviewScreen( 0 );
			break;
		case (int)Constants.ScreenIDs.Tactics:
			tacticsScreenInt.InitTactics();
			break;
		case (int)Constants.ScreenIDs.Comps:
			// Without options, the first tab and the first dropdown entry are shown.
			if (opts != null) {
				var option = (CompetitionScreenInternationalScreenStackOpts)opts;
				compScreenInt.drawCompScreen(option.tabIndex, option.dropDownIndex);
			} else {
				compScreenInt.drawCompScreen (0, 0);
			}
			break;
		case (int)Constants.ScreenIDs.MatchDayFix:
			// Without options this screen is not drawn at all.
			if( opts != null )
			{
				var option = (MatchdayResultsFixturesScreenStackOpts)opts;
				matchdayFixRexScreenInt.drawMatchdayFixtures(option);
			}
			break;
		case (int)Constants.ScreenIDs.MatchPreview:
			{
				matchPreviewScreenInt.DrawMatchPreview( );
			}
			break;
		case (int)Constants.ScreenIDs.Squad:
			squadScreenInt.DrawSquadInternational( InternationalGame.Instance.ManagedClub[0].ClubID );
			break;
		case (int)Constants.ScreenIDs.OppSquad:
			// This case expects opts to be a SquadScreenStackOpts, as passed by
			// DrawClubScreenInternational.
			var argsA = (SquadScreenStackOpts)opts;

			club = argsA.clubID;
			oppClubID = argsA.clubID;

			unmanagedSquadScreenInt.DrawSquadInternational(club);
			break;
		case (int)Constants.ScreenIDs.MatchReport:
			// Without a fixture there is nothing to report, so nothing is drawn.
			if( opts != null )
			{
				var args = (MatchReportScreenStackOpts)opts;
				MatchReportScreenInt.DrawMatchReport( args.fixture );
			}
			break;
		case (int)Constants.ScreenIDs.Schedule:
			scheduleScreenInt.DrawScheduleScreen( 0 );
			break;
		case (int)Constants.ScreenIDs.ScheduleOpp:
			if (opts != null) {
				// Here opts is the club ID itself, boxed as an int.
				club = (int)opts;
				unmanagedScheduleScreenInt.DrawScheduleScreen ((int)opts);
			}
			break;
		case (int)Constants.ScreenIDs.EndSeason:
			endGameScreenInt.DrawEndGameInfo();
			break;
		case (int)Constants.ScreenIDs.InfoStats:
			statsScreenInt.DrawStats();
			break;
		case (int)Constants.ScreenIDs.TransferSearch:
			if (opts != null) {
				// Here opts is also a boxed int, which is passed through to the search screen.
				this.PlayerSearchScreenInt.drawClubSearchScreen ((int)opts);
			} else {
				this.PlayerSearchScreenInt.drawClubSearchScreen ();
			}
			break;
		default:
			break;
		}

		//Update Teamname if not returning from matchday
		if( !InternationalGame.Instance.ReturningFromMatchday )
		{
			//Hide team name if club screen is opp screen
			if(IsOppositionClubScreenInternational( screenID ) )
			{
				// An opposition screen shows the club held in the local club variable, for example
				// the club ID from the OppSquad options.
				topBarInt.GetComponent<TopBarInt>().ShowUnManagedTeam( club );
			}
			else
			{
				topBarInt.GetComponent<TopBarInt>().ShowManagedTeam();
			}
		}
	}

	/// <summary>
	/// Both bars are first made visible, and then the switch hides them for specific screens.
	/// MatchPreview hides the top bar on mobile. MatchReport hides the side bar on desktop and the
	/// top bar on mobile. InfoStats hides the top bar on all platforms and also hides the side bar
	/// on desktop.
	/// </summary>
	private void OverlaySpecificsInternational( int screenID )
	{
		// This stays true unless translating the page name fails, and it only controls the error
		// log below.
		bool intI  = true;

		if( topBarInt != null  )
		{
			topBarInt.SetActive( true );
			if (!Translation.TranslateScreenNameInt(topBarInt.transform.Find("PageName").gameObject, screenID))
			{
				intI = false;
			}
		}

		if( !intI)
		{
			Debug.LogError( "Screen ID '" + screenID + "' not found in Constants.ScreenNames!" );
		}


		//always show these
		topBarInt.SetActive( true );	
		sideBar.SetActive( true );
		switch (screenID)
		{
		case (int)Constants.ScreenIDs.MatchPreview:
			{
				if( Game.isDesktop )
				{
					topBarInt.SetActive( true );
				}
				else
				{
					topBarInt.SetActive( false );
				}
				break;
			}
		case (int)Constants.ScreenIDs.MatchReport:
			if( Game.isDesktop )
			{
				sideBar.SetActive( false );
			}
			else
			{
				topBarInt.SetActive( false );
			}
			break;
		case (int)Constants.ScreenIDs.ScheduleOpp:
		case (int)Constants.ScreenIDs.EndSeason:
			topBarInt.SetActive( true );
			break;
		case (int)Constants.ScreenIDs.InfoStats:
			if( Game.isDesktop )
			{
				sideBar.SetActive( false );
			}
			topBarInt.SetActive( false );
			break;
		default:
			topBarInt.SetActive( true );
			break;
		}
	}

	public void UpdateGameCalendarInt()
	{
		// An underscore-style preference such as pt_BR becomes pt-BR, which is the form
		// CreateSpecificCulture takes.
		string lang = PlayerPrefs.GetString( "PrefLang" ).Replace( "_", "-" );
		// The en-EN setting is mapped to en-GB before the culture is built.
		if( lang == "en-EN" )
			lang = "en-GB";
		
		// Abbreviated day name, two-digit day, abbreviated month name and four-digit year, all in
		// the player's language.
		topBarInt.transform.Find("GameCalendar").transform.Find("Game Date").GetComponentInChildren<Text>().text =  InternationalGame.Instance.CurrentDate.ToString( "ddd dd MMM yyyy", CultureInfo.CreateSpecificCulture( lang) );
		// 24-hour clock with two-digit hours and minutes.
		topBarInt.transform.Find("GameCalendar").transform.Find("Game Time").GetComponentInChildren<Text>().text =  InternationalGame.Instance.CurrentDate.ToString( "HH:mm", CultureInfo.CreateSpecificCulture( lang ) );
	}

	public void UpdateTopBarInt()
	{
		// Group separators come from the current culture. Under English, 1234567 becomes 1,234,567
		// and 0 stays 0.
		string creditsDisplay = string.Format("{0:#,###0}", Game.instance.SMCredits);
		topBarInt.transform.Find("CurrencyBar/SMCredits/CoinAmount").GetComponent<Text>().text = creditsDisplay;
		topBarInt.transform.Find("ContinueBtn/Continue").GetComponent<Text>().text = Translation.GetText("continue");
		// This shows the name of manager 0.
		topBarInt.transform.Find("Manager/managerName").GetComponent<Text>().text = ManagerData.GetName(0);
	}

	public void ShowGenericLoadingInt()
	{
		// This does nothing if the overlay canvas is missing or destroyed.
		if( overlayCanvas )
		{
			overlayCanvas.transform.Find( "LoadSpinner" ).gameObject.SetActive( true );
			overlayCanvas.transform.Find( "LoadSpinner/LoadingPanel/Logo" ).gameObject.SetActive( true );
		}
	}

	public void HideGenericLoadingInt()
	{
		if( overlayCanvas )
		{
			overlayCanvas.transform.Find( "LoadSpinner" ).gameObject.SetActive( false );
			// Only the spinner root is hidden. The logo child stays active, so the next
			// ShowGenericLoadingInt only needs to reactivate the root.
			overlayCanvas.transform.Find( "LoadSpinner/LoadingPanel/Logo" ).gameObject.SetActive( true );
		}
	}

	/// <summary>
	/// This is static and looks up the loading panel by name under TeamSelectScreen, so that screen
	/// must be in the scene.
	/// </summary>
	public static void SetLoadingScreenStatusInt( string text, float progress = 0f )
	{
		GameObject loadingScreen = GameObject.Find( "TeamSelectScreen" ).transform.Find( "LoadingPanel" ).gameObject;

		// An empty string leaves the current label unchanged, so callers can update only the
		// progress.
		if( text != string.Empty )
		{
			loadingScreen.transform.Find( "Text" ).GetComponent<Text>().text = text;
		}

		// fillAmount is a 0 to 1 fraction. With the default of 0, the bar empties whenever no
		// progress is passed.
		loadingScreen.transform.Find( "ProgressBar/Image" ).GetComponent<Image>().fillAmount = progress;
	}

	public IEnumerator ContinueButtonClickInt( Button continueButton )
	{
		// When the matchday flow position is 0 or 4 and above, the button is locked and, except at
		// position 6, the spinner is shown. At positions 1 to 3 the button stays usable and no
		// spinner appears.
		if( InternationalGame.Instance.g_matchday_flowpos == 0 || InternationalGame.Instance.g_matchday_flowpos >= 4 )
		{
			//Dont show loading when continue button clicked during game day because there isnt a loading screen ready yet
			if( InternationalGame.Instance.g_matchday_flowpos != 6 )
			{
				overlayCanvas.transform.Find( "LoadSpinner" ).gameObject.SetActive( true );
				GameObject.Find( "OverlayCanvas" ).transform.Find( "LoadSpinner/LoadingPanel/Text" ).GetComponent<Text>().text = Translation.GetText( "loading" );
				overlayCanvas.transform.Find( "LoadSpinner/LoadingPanel/Logo" ).gameObject.SetActive( true );
			}

			continueButton.interactable = false;
		}

		//if skip button clicked during match
		if( InternationalGame.Instance.g_matchday_flowpos == 6 && g_currentscreen == (int)Constants.ScreenIDs.MatchDay && Game.enableInHouseInterstitial )
		{
			AdsController.Instance.LoadInterstitial();
		}

		if( InternationalGame.Instance.matchReportVisible )
		{
			instance.topBarInt.gameObject.SetActive( true );
			InternationalGame.Instance.matchReportVisible = false;
		}

		// Continue runs through the CielaSpike async coroutine, and this coroutine yields until
		// that task finishes before it unlocks the UI.
		Task task;
		this.StartCoroutineAsync( InternationalGame.Instance.Continue(), out task );
		yield return task.Wait();

		// This also runs when the button was never locked, so the button always ends up
		// interactable.
		continueButton.interactable = true;

		var spinner = overlayCanvas.transform.Find( "LoadSpinner" ).gameObject;
		// The spinner's calendar panel is hidden along with it, but only if the spinner was
		// actually showing.
		if( spinner.activeSelf )
		{
			spinner.transform.Find( "LoadingPanel/GameCalendar" ).gameObject.SetActive( false );
			spinner.SetActive( false );
		}
	}



}

/*
 * Runs the main game UI from a single MonoBehaviour, which Awake registers as the static instance.
 * SetupUI sizes the canvases for the device and caches the overlay canvas, game canvas, toasts and
 * tutorial. It also starts coroutines that load the screens and report save errors. Each frame
 * Update runs actions queued by other code. After the inGame flag is set, Update makes one pass
 * that reveals the overlay, wires the top bar and sidebar buttons to ChangeScreen or BackButton,
 * and opens the current screen. Mobile and desktop take separate paths for button wiring and
 * scaling. Update's in-game pass reads overlayCanvas, which SetupUI assigns, so SetupUI must run
 * first.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using UnityEngine.Events;
using System.Security.Cryptography;
using System.Security.Permissions;
using UnityEngine.SceneManagement;
using UnityEngine.Audio;
using UnityEngine.Purchasing;
using Random = UnityEngine.Random;
using Facebook.Unity;

public partial class UI : MonoBehaviour
{
	private Dictionary<int, Vector3> screenStartPos = new Dictionary<int, Vector3>();
	/// <summary>
	/// Id of the screen being shown; Update treats 0 as no screen chosen and replaces it with 4
	/// before calling OverlaySpecifics.
	/// </summary>
	public int g_currentscreen;
	public InboxScreen inboxScreen;
	public Squad squadScreen;
	public ClubPickerScreen clubPickerScreen;
	public ClubWorldScreen clubWorldScreen;
	public OverviewScreen overviewScreen;
	public ScheduleScreen scheduleScreen;
	public LeagueTablesScreen leagueTablesScreen;
	public TacticsScreen tacticsScreen;
	public PlayerCompareScreen playerCompareScreen;
	public ScoutScreen scoutScreen;
	public ManagerScreen managerScreen;
	public ManagerTraitsScreen managerTraitsScreen;
	public ClubSearchScreen searchScreen;
	public SearchClubScreen searchClubScreen;
	public CommunityScreen communityScreen;
	public Squad unmanagedSquadScreen;
	public StadiumScreen unmanagedStadiumScreen;
	public ScheduleScreen unmanagedScheduleScreen;
	public ClubTransfersScreen unmanagedTransfersScreen;
	public FinanceScreen financeScreen;
	public MatchdayResultsFixturesScreen matchdayResultsFixturesScreen;
	public TrainingScreen trainingScreen;
	public ClubListScreen clubListScreen;
	public MatchPreviewScreen matchPreviewScreen;
	public MatchReportScreen matchReportScreen;
	public ScheduleDebugScreen scheduleDebugScreen;
	public CupDrawScreen cupDrawScreen;
	public ContinentalCompScreen continentalCompScreen;
	public ClubTransfersScreen clubTransfersScreen;
	public YouthScreen youthScreen;
	public MedicalScreen medicalScreen;
	public StadiumScreen stadiumScreen;
	public AssistantScreen assistantScreen;
	public ShopScreen shopScreen;
	public FacilitiesOverviewScreen faciltiiesOverviewScreen;
	public TransferScreen transferScreen;
	public CupScreen cupScreen;
	public Coroutine clubContinueImage;
	private bool inGame;
	[HideInInspector]
	GameObject overlayCanvas;
	[HideInInspector]
	public GameObject gameCanvas;
	private GameObject Menu;
	public GameObject topBar;
	public GameObject sideBar;
    GameObject modalController;

	private static UI instance;

	/// <summary>
	/// Work handed in by other code to run on Unity's main thread; Update drains it completely at
	/// the start of every frame, in the order it was queued.
	/// </summary>
	public readonly Queue<Action> executeOnMainThread = new Queue<Action>();
	Toast toast;
	Toast saveToast;
	public GameObject tutorial;
	private bool menuShown;
	bool mainMenuMoving;
	bool screenMoving;
	GameObject movingScreen;


	private bool backBtnPressed;
	public SecondSideBars currentSideBar;
	private int oppClubID;

	public Sprite veryLowMorale;
	public Sprite lowMorale;
	public Sprite averageMorale;
	public Sprite goodMorale;
	public Sprite veryGoodMorale;
	public Sprite StarOn;
	public Sprite StarOff;
	public Sprite StarHalf;

	public GameObject flyingCashPrefab;
	public GameObject flyingCreditsPrefab;
	public GameObject flyingTokenPrefab;
	public GameObject pointsToken;
	bool topBarManagerPointsIncreasing;
	int addedManagerPoints;

	bool loadingUI;

	GameObject settingsBlob;
	GameObject helpBlob;

	public Dictionary<int, Sprite> countryFlagImages = new Dictionary<int, Sprite>();

	const int CLUB_TAB_DISPLAY = 1;
	const int FACILITIES_TAB_DISPLAY = 2;
	const int COMPETITIONS_TAB_DISPLAY = 3;
	const int TRANSFERS_TAB_DISPLAY = 4;
	const int SEARCH_TAB_DISPLAY = 5;
	const int COMMUNITY_TAB_DISPLAY = 6;
	const int SHOP_TAB_DISPLAY = 7;
	const int SETTINGS_TAB_DISPLAY = 8;


	GameObject clubTabs;
	GameObject oppClubTabs;
	GameObject facilitiesTab;
	GameObject competitionTabs;
	GameObject transfersTabs;
	GameObject searchTabs;
	GameObject communityTabs;
	GameObject shopTabs;
	GameObject settingsTabs;

	GameObject squadTab;
	GameObject tacticsTab;
	GameObject scheduleTab;
	GameObject clubTransferTab;
	GameObject financeTab;
	GameObject managerTab;

	public bool isUltraThinScreen = false;
	public float screenMargin;

	float desktopScreenWidth;
	float desktopScreenHeight;
	private bool desktopResizeStarted;
	/// <summary>
	/// Screen ids kept as a plain list; these numbers are used as they stand.
	/// </summary>
	List<int> DesktopScreensToExcludeFromResize = new List<int> { 22, 2, 35 };

	public bool isSecondBarHoverShowing = false;
	public bool isMainSideBarShowing = false;
	public bool isBackBtnPressed = false;
	private int debugToolsKeyCount;
	private int debugToolsKeyRequired = 100;
	/// <summary>
	/// Tab group passed to ShowTabs during the desktop in-game pass of Update.
	/// </summary>
	private int showTabs;

	public TeamSelectScreenInternational teamSelectScreenInt;
	public OverviewScreenInternational overviewScreenInt;
	public TacticsScreenInternational tacticsScreenInt;
	public CompetitionScreenInternational compScreenInt;
	public SquadScreenInternational squadScreenInt;
	public SquadScreenInternational unmanagedSquadScreenInt;
	public MatchdayResultsFixturesScreenInt matchdayFixRexScreenInt;
	public MatchPreviewScreenInternational matchPreviewScreenInt;
	public MatchReportScreenInt MatchReportScreenInt;
	public ScheduleScreenInternational scheduleScreenInt;
	public ScheduleScreenInternational unmanagedScheduleScreenInt;
	public PlayerSearchScreenInt PlayerSearchScreenInt;
	public EndGameScreenInt endGameScreenInt;
	public StatsScreenInt statsScreenInt;
	public ShopScreenInternational shopScreenInt;
	public GameObject topBarInt;

	/// <summary>
	/// Finds the canvas by name on every call instead of using the cached fields, so it works even
	/// before SetupUI has stored them. Desktop keeps its backgrounds under the overlay canvas and
	/// other platforms under the game canvas. The international background is turned off and the
	/// normal one turned on.
	/// </summary>
	public void ShowNormalModeBackground()
	{
		GameObject canvas;

		if (Game.isDesktop) canvas = GameObject.Find("OverlayCanvas");
		else canvas = GameObject.Find("GameCanvas");



		canvas.transform.Find("SceneBackground_INT").gameObject.SetActive(false);
		canvas.transform.Find("SceneBackground").gameObject.SetActive(true);
	}

    public void SetupUI()
    {
		float virtualScreenAspect = 0.5625f; //1080/1920
		// Height over width, compared against the 16:9 reference aspect. A lower value means the
		// screen is wider than 16:9.
		float screenAspect = (float)Screen.height / (float)Screen.width;

		float aspectRatioDifference = screenAspect / virtualScreenAspect;

		// Worked example for a 2340x1080 screen: screenAspect is about 0.4615 and
		// aspectRatioDifference about 0.8205. 1920 divided by that is about 2340, so screenMargin
		// = (2340 - 1920) / 2 = 210 pixels on each side.
		if(screenAspect < virtualScreenAspect)
		{
			isUltraThinScreen = true;
			screenMargin = ((1920 / aspectRatioDifference) - 1920) / 2;

			CanvasScaler overlayCS = GameObject.Find("OverlayCanvas").GetComponent<CanvasScaler>();  
			CanvasScaler gameCS = GameObject.Find("GameCanvas").GetComponent<CanvasScaler>();

			// Only the reference width grows to the wider screen; the reference height stays as it
			// was.
			overlayCS.referenceResolution = new Vector2(1920 / aspectRatioDifference, overlayCS.referenceResolution.y);
			gameCS.referenceResolution = new Vector2(1920 / aspectRatioDifference, gameCS.referenceResolution.y);
		}
		
		
		overlayCanvas = GameObject.Find("OverlayCanvas");
		gameCanvas = GameObject.Find("GameCanvas");
		// The toast is looked up on the real GameCanvas before gameCanvas is swapped for the
		// scaler child below. After the swap, Find("Toast") would search the new child instead.
		toast = gameCanvas.transform.Find("Toast").GetComponent<Toast>();
		saveToast = overlayCanvas.transform.Find("SaveToast").GetComponent<Toast>();

		if(isUltraThinScreen)
		{
			// From here on gameCanvas points at a ThinScreenScaler child. Its offsets pull it in
			// by screenMargin on both sides, so content parented to gameCanvas sits in a centred
			// 1920-wide strip.
			gameCanvas = Instantiate(Resources.Load<GameObject>("ThinScreenScaler"), gameCanvas.transform, false);
			gameCanvas.GetComponent<RectTransform>().offsetMin = new Vector2(screenMargin, 0);
			gameCanvas.GetComponent<RectTransform>().offsetMax = new Vector2(-screenMargin, 0); //Stretch it to fill screen
			gameCanvas.name = "ThinScreenScaler"; //eliminate (clone) appended to object name
		}

		
		tutorial = overlayCanvas.transform.Find("Tutorial").gameObject;

		// Hands control back to whichever game mode is active so it can pick up after a match; the
		// null checks skip this when that mode's singleton does not exist yet.
		if (!Game.isInternational) {
			if (Game.instance != null)
				Game.instance.ResumeGameAfterMatch();
		} else {
			if (InternationalGame.Instance != null)
				InternationalGame.Instance.ResumeGameAfterMatch();
		}

		// When the application identifier contains this package string, both logos on the loading
		// panel are hidden.
		if (Application.identifier.Contains("com.jallevik.sm2018"))
		{
			overlayCanvas.transform.Find("LoadSpinner/LoadingPanel/SM18Logo")
				.GetComponent<Image>().gameObject.SetActive(false);

			overlayCanvas.transform.Find("LoadSpinner/LoadingPanel/Logo")
				.GetComponent<Image>().gameObject.SetActive(false);
		}

		GameObject.Find("AudioController").GetComponent<AudioController>().LoadBackgroundMusic(AudioController.SoundToPlay.MENU_BACKGROUND);


		// Both coroutines run on this component, so they stop if it is disabled or destroyed.
		StartCoroutine(LoadAllScreensIntoMemory());
        StartCoroutine(PollForSaveError());

		// Returning from matchday starts with the top bar hidden.
		if(Game.instance.ReturningFromMatchday) {
			GameObject tb = overlayCanvas.transform.Find("TopBar").gameObject;
			tb.SetActive(false);

		}
	}

	/// <summary>
	/// Checks the static save-error flags two seconds after starting. If set, it shows the
	/// out-of-memory dialog, or it reports the error and shows the failed-save toast. saveError is
	/// cleared in both cases, so each error is reported once. The last line starts a fresh copy of
	/// itself, so the check repeats about every two seconds for as long as this component runs.
	/// </summary>
	IEnumerator PollForSaveError()
	{
		yield return new WaitForSeconds(2f);
		if(Game.saveError) {
			if(Game.isOutOfMemoryError) {
				Helpers.ShowSaveOutOfMemory();
				Game.isOutOfMemoryError = false;
			} else {
				Save.SendErrorToDatabase();
				Helpers.ShowSaveToastFailed();
			}
			Game.saveError = false;
		}

		StartCoroutine(PollForSaveError());
	}

    /// <summary>
    /// The first UI to wake becomes the instance; any later one leaves the existing reference in
    /// place.
    /// </summary>
    private void Awake()
    {
        if (instance == null)
        {
            instance = this;
        }
    }

    private void Update()
    {
        while(executeOnMainThread.Count > 0) {
			executeOnMainThread.Dequeue()();
		}

		// One-time in-game pass: it runs on the frame after inGame is set, then clears the flag.
		// Overlay children tagged MainOverlay are switched on. The top bar, sidebar and modal
		// controller are checked, button listeners are rebuilt, the top bar and nav bar are
		// refreshed, desktop tabs are shown, and OverlaySpecifics sets up the current screen.
		if(inGame) {
			//we are back in the game, we now need to start dealing with any auto screen swaps
			//like going to matchday screen after playing a match or if you left autosim on

			//show main overlay game objects
			foreach(Transform tag in overlayCanvas.transform) {
				if(tag.tag == "MainOverlay") {
					tag.gameObject.SetActive(true);
				}
			}
			CheckForOverlayElement(Constants.OverlayElement.TOP_BAR);
			CheckForOverlayElement(Constants.OverlayElement.SIDE_BAR);
			CheckForOverlayElement(Constants.OverlayElement.MODAL_CONTROLLER);
			
			AddOverlayOnclicks();
			UpdateTopBar();
            SetupNavBar();

			if (Game.isDesktop) {
				ShowTabs(showTabs);
			}
			


			inGame = false;


			if(g_currentscreen == 0) {
				g_currentscreen = 4; //if no other screen should start the set up based on user save
			} 
			OverlaySpecifics(g_currentscreen);

		}

        // The Android hardware back key arrives as Escape and is routed to the same handler as the
        // on-screen back button.
        if (Application.platform == RuntimePlatform.Android)
        {
            if (Input.GetKeyUp(KeyCode.Escape))
            {
                BackButton();
            }
        }
	}

	/// <summary>
	/// Waits half a second, then derives one scale factor for both canvases from the window size.
	/// For example, at 2560x1440 the ratio equals 16:9, so pixelSize = 1920 / 2560 = 0.75 and
	/// cutOff is about 0.867. At 2560x1080 the window is wider than 16:9, so pixelSize = 1080 /
	/// 1080 = 1 and cutOff = 0.65. desktopResizeStarted is cleared at the end, even when the
	/// canvases are missing.
	/// </summary>
	IEnumerator ResizeDesktopScreen() {
		yield return new WaitForSeconds(0.5f);

		if(gameCanvas != null && overlayCanvas != null) {
			desktopScreenWidth = Screen.width;
			desktopScreenHeight = Screen.height;
			float aspectRatio43 = 1.3333334f;

			float footerSize = 0;

			float screenRatio = desktopScreenWidth / (desktopScreenHeight+111f);
			float screenRatioAll = desktopScreenWidth / (desktopScreenHeight+footerSize);
			float targetRatio = 16f / 9f;

			float pixelSize = 1920f / desktopScreenWidth;
			if(screenRatioAll > targetRatio) {
				pixelSize = 1080f / desktopScreenHeight; 
			}

			float cutOff = 0.650f / pixelSize;

			// This is an exact float comparison, so it only matches when width / height rounds to
			// the same float as 4:3, as with 1024x768. When it matches, the fitted background and
			// the AspectRatioFitters take over.
			if(screenRatioAll == aspectRatio43) {
				screens[0].transform.Find("SceneBackground").gameObject.SetActive(false);
				screens[0].transform.Find("SceneBackgroundFitted").gameObject.SetActive(true);

				gameCanvas.GetComponent<AspectRatioFitter>().enabled = true;
				overlayCanvas.GetComponent<AspectRatioFitter>().enabled = true;
			}

			if(gameCanvas.GetComponent<CanvasScaler>()) {
				gameCanvas.GetComponent<CanvasScaler>().scaleFactor = cutOff;
			} 

			if(overlayCanvas.GetComponent<CanvasScaler>()) {
				overlayCanvas.GetComponent<CanvasScaler>().scaleFactor = cutOff;
			}
		
		}

		desktopResizeStarted = false;
	}

	/// <summary>
	/// Returns the instance registered in Awake. If none exists it logs an error and returns a new
	/// UI object instead of null.
	/// </summary>
	public static UI GetInstance() {
		 if(instance != null) return instance;
		Debug.LogError("There is no UI instance object");
		return new UI();
	}

	void HideInGameUI() {

		
	}

	/// <summary>
	/// Maps morale to one of five sprites: 2 or less (including negatives) is very low, 3–4 low,
	/// 5–6 average, 7–8 good, and anything above 8 very good. For example, morale 5 gives
	/// averageMorale.
	/// </summary>
	public Sprite GetMoralSprite(int morale) {

		if(morale <= 2) {
			return veryLowMorale;
		} else if(morale > 2 && morale <= 4) {
			return lowMorale;
		} else if(morale > 4 && morale <= 6) {
			return averageMorale;
		} else if(morale > 6 && morale <= 8) {
			return goodMorale;
		} else {
			return veryGoodMorale;
		}
	}

	/// <summary>
	/// Every button has its listeners removed before one is added. This method runs on each in-game
	/// pass and after an account switch, so without the removal each call would stack another
	/// handler on the same click.
	/// </summary>
	private void AddOverlayOnclicks()
	{
		if(!Game.isDesktop)
        {
            Menu = overlayCanvas.transform.Find("SideBar").gameObject;
			Button continueBtn = overlayCanvas.transform.Find("TopBar/ContinueBtn").GetComponent<Button>();
			continueBtn.onClick.RemoveAllListeners();
			// The coroutine is started on Game.instance, so its lifetime follows the Game object
			// rather than this component.
			continueBtn.onClick.AddListener(() => Game.instance.StartCoroutine(ContinueButtonClick(continueBtn)));
			//side bar
			Button backBtn = Menu.transform.Find("BackBtn").GetComponent<Button>();
			backBtn.onClick.RemoveAllListeners();
			backBtn.onClick.AddListener(() => BackButton());
			//Top bar
			Button gameCalendar = overlayCanvas.transform.Find("TopBar/GameCalendar").GetComponent<Button>();
			gameCalendar.onClick.RemoveAllListeners();
			gameCalendar.onClick.AddListener(() => ChangeScreen(11, false));
			
			Button menuBtn = overlayCanvas.transform.Find("TopBar/MenuBtn").GetComponent<Button>();
			menuBtn.onClick.RemoveAllListeners();
            // The mainMenuMoving guard ignores taps while a slide is already running, so two
            // animations never fight over the menu position.
            menuBtn.onClick.AddListener(() => { if (!mainMenuMoving) StartCoroutine(ShowHideSidebar());});
			//CurrencyBar
			Button ClubCash = overlayCanvas.transform.Find("TopBar/CurrencyBar/ClubCash").GetComponent<Button>();
			ClubCash.onClick.RemoveAllListeners();
			ClubCash.onClick.AddListener(() => ChangeScreen(1, false));

			Button SMCredits = overlayCanvas.transform.Find("TopBar/CurrencyBar/SMCredits").GetComponent<Button>();
			SMCredits.onClick.RemoveAllListeners();
			SMCredits.onClick.AddListener(() => ChangeScreen(8, ShopScreen.ScreenTypes.Credits));

			Button Clubpoints = overlayCanvas.transform.Find("TopBar/CurrencyBar/Clubpoints").GetComponent<Button>();
			Clubpoints.onClick.RemoveAllListeners();
			Clubpoints.onClick.AddListener(() => ChangeScreen(8, ShopScreen.ScreenTypes.Points));

			//manager Name and RP
			Button managerName = overlayCanvas.transform.Find("TopBar/ClubPoints/managerName").GetComponent<Button>();
			managerName.onClick.RemoveAllListeners();
			managerName.onClick.AddListener(() => ChangeScreen(15, ManagerScreen.ScreenTypes.Profile));

			Button Home = overlayCanvas.transform.Find("TopBar/Home").GetComponent<Button>(); 
			Home.onClick.RemoveAllListeners();
			Home.onClick.AddListener(() => ChangeScreen(4, false));

			Button togglePlayersButton = overlayCanvas.transform.Find("TopBar/ClubPoints").GetComponent<Button>(); 
			togglePlayersButton.onClick.RemoveAllListeners();
			togglePlayersButton.onClick.AddListener(() => ChangeScreen(45, false));

			Button cloudSave = overlayCanvas.transform.Find("TopBar/CloudSaveBtn").GetComponent<Button>();
			// The cloud save button is hidden on this path and gets no listener.
			cloudSave.gameObject.SetActive(false);
			Button clubLogoB = overlayCanvas.transform.Find("TopBar/ClubLogo").GetComponent<Button>();
			Button teamNameB = overlayCanvas.transform.Find("TopBar/TeamName").GetComponent<Button>();
			Button pageNameB = overlayCanvas.transform.Find("TopBar/PageName").GetComponent<Button>();
			clubLogoB.onClick.RemoveAllListeners();
			teamNameB.onClick.RemoveAllListeners();
			pageNameB.onClick.RemoveAllListeners();
			clubLogoB.onClick.AddListener(() => ChangeScreen(4, false));
			teamNameB.onClick.AddListener(() => ChangeScreen(4, false));
			pageNameB.onClick.AddListener(() => ChangeScreen(4, false));

		} else 
		{
			DesktopAddOverlayOnclicks();
		}
	}

	/// <summary>
	/// Destroy only takes effect at the end of the frame, so the wait makes sure the old top bar is
	/// gone before a new one is built. The lines after CreateOverlayElement read the topBar field,
	/// so that call must have assigned it to the new object. The new buttons have no listeners, so
	/// AddOverlayOnclicks runs again. The page name is then translated for screen 4, and the
	/// tutorial is restarted when it is enabled.
	/// </summary>
	IEnumerator FixTopBarAfterAccountSwitch() {

		Destroy(topBar);

		yield return new WaitForEndOfFrame();

		CreateOverlayElement(Constants.OverlayElement.TOP_BAR);
		topBar.SetActive(true);
		topBar.GetComponent<TopBar>().Init();
		UpdateTopBar();

		AddOverlayOnclicks();
		Translation.TranslateScreenName(topBar.transform.Find("PageName").gameObject, 4);

		if(Game.instance.tutorial.getEnableTutorial()) {
			Game.instance.tutorial.InitTutorial();
		}
	}

	/// <summary>
	/// Desktop version of the button wiring. Here the sidebar panel sits deeper in the hierarchy,
	/// and the manager XP bar rather than the ClubPoints button opens screen 45. Listeners are
	/// removed before each add for the same reason as on mobile.
	/// </summary>
	private void DesktopAddOverlayOnclicks()
	{
		Menu = overlayCanvas.transform.Find("SideBar/Menu/Panel").gameObject;
		// This local shadows the topBar field and is always looked up fresh from the overlay
		// canvas.
		GameObject topBar = overlayCanvas.transform.Find("TopBar").gameObject;
		GameObject managerName = topBar.transform.Find("ClubPoints/managerName").gameObject;
		GameObject managerXP = topBar.transform.Find("ClubPoints/progbar").gameObject;
		GameObject clubName = topBar.transform.Find("TeamName").gameObject;
		GameObject screenName = topBar.transform.Find("PageName").gameObject;
		GameObject clubLogo = topBar.transform.Find("ClubLogo").gameObject;
		GameObject gameCalendar = topBar.transform.Find("GameCalendar").gameObject;
		GameObject currClubCash = topBar.transform.Find("CurrencyBar/ClubCash").gameObject;
		GameObject currCredits = topBar.transform.Find("CurrencyBar/SMCredits").gameObject;
		GameObject currTokens = topBar.transform.Find("CurrencyBar/Clubpoints").gameObject;

		GameObject backBtn = Menu.transform.Find("BackBtn").gameObject;
		backBtn.GetComponent<Button>().onClick.RemoveAllListeners();
		backBtn.GetComponent<Button>().onClick.AddListener(() => BackButton());

		Button continueBtn = topBar.transform.Find("ContinueBtn").GetComponent<Button>();
		continueBtn.onClick.RemoveAllListeners();
		continueBtn.onClick.AddListener(() => Game.instance.StartCoroutine(ContinueButtonClick(continueBtn)));
		
		managerName.GetComponent<Button>().onClick.RemoveAllListeners();
		managerName.GetComponent<Button>().onClick.AddListener(() => ChangeScreen(15, ManagerScreen.ScreenTypes.Profile));
		managerXP.GetComponent<Button>().onClick.RemoveAllListeners();
		managerXP.GetComponent<Button>().onClick.AddListener(() => ChangeScreen(45));
		clubName.GetComponent<Button>().onClick.RemoveAllListeners();
		clubName.GetComponent<Button>().onClick.AddListener(() => ChangeScreen(4, false));
		screenName.GetComponent<Button>().onClick.RemoveAllListeners();
		screenName.GetComponent<Button>().onClick.AddListener(() => ChangeScreen(4, false));
		clubLogo.GetComponent<Button>().onClick.RemoveAllListeners();
		clubLogo.GetComponent<Button>().onClick.AddListener(() => ChangeScreen(4, false));
		gameCalendar.GetComponent<Button>().onClick.RemoveAllListeners();
		gameCalendar.GetComponent<Button>().onClick.AddListener(() => ChangeScreen(11, false));
		currClubCash.GetComponent<Button>().onClick.RemoveAllListeners();
		currClubCash.GetComponent<Button>().onClick.AddListener(() => ChangeScreen(1, false));
		currCredits.GetComponent<Button>().onClick.RemoveAllListeners();
		currCredits.GetComponent<Button>().onClick.AddListener(() => ChangeScreen(8, ShopScreen.ScreenTypes.Credits));
		currTokens.GetComponent<Button>().onClick.RemoveAllListeners();
		currTokens.GetComponent<Button>().onClick.AddListener(() => ChangeScreen(8, ShopScreen.ScreenTypes.Points));
	}

	/// <summary>
	/// Slides the menu between x = 25 (shown) and x = -278 (hidden) over about 0.2 seconds. time
	/// grows by deltaTime / 0.2 each frame, about 0.083 at 60 fps, so the slide takes roughly 12
	/// frames. Lerp clamps time at 1, so the last frame lands exactly on the target. menuShown
	/// flips only after the slide finishes, and mainMenuMoving blocks new slides until then.
	/// </summary>
	IEnumerator ShowHideSidebar()
	{
		mainMenuMoving = true;

		GameObject menuBar = overlayCanvas.transform.Find("SideBar/Menu").gameObject;
		float targetPos = menuShown ? -278f : 25;

		Vector3 currentPos = menuBar.transform.localPosition;
		Vector3 newPos = new Vector3(targetPos, currentPos.y, 0);
		float time = 0f;
		while (time < 1f)
		{
			time += Time.deltaTime / 0.2f;
			menuBar.transform.localPosition = Vector3.Lerp(currentPos, newPos, time);

			yield return new WaitForEndOfFrame();
		}

		menuShown = !menuShown;
		mainMenuMoving = false;
	}
}

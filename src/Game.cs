using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using CielaSpike;
using SimpleJSON;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The game manager the scene holds, one for the whole run: it loads the database at start, signs
/// the player in with the server, draws the start screen and keeps the state of the club game (the
/// international mode keeps its own in InternationalGame). The database part is in Game.Database.cs.
/// </summary>
public partial class Game : MonoBehaviour
{
	public static Game instance = null;

	public static Game GetInstance()
	{
		return instance;
	}

	/// <summary>True on the desktop players and editors, false on phones and tablets.</summary>
	public static bool isDesktop
	{
		get
		{
			RuntimePlatform platform = Application.platform;
			return platform == RuntimePlatform.WindowsPlayer || platform == RuntimePlatform.WindowsEditor
				|| platform == RuntimePlatform.OSXPlayer || platform == RuntimePlatform.OSXEditor
				|| platform == RuntimePlatform.LinuxPlayer || platform == RuntimePlatform.LinuxEditor;
		}
	}

	/// <summary>Set while the international mode is being played.</summary>
	public static bool isInternational = false;

	public const string GameName = "World Tournament Manager";

	/// <summary>Goal.type of a penalty.</summary>
	public const int EVENT_GOAL_TYPE_PENALTY = 4;

	/// <summary>Screen ids the tactics screen is drawn in (the international tactics screen).</summary>
	public enum Screens
	{
		TACTICS = 206
	}

	/// <summary>Debug setting forcing the managed club's results; OFF (also NONE) plays them out.</summary>
	public enum DebugForceResults
	{
		OFF = 0,
		NONE = OFF,
		WIN,
		LOSE
	}

	public static DebugForceResults debugForceResults = DebugForceResults.OFF;
	public static bool debugFast2DPitchEngine = false;

	/// <summary>Whether the daily free pack can be opened, as the server last said.</summary>
	public enum PackState
	{
		Offline,
		PackAvailable,
		CooldownPeriod
	}

	// Save problems, reported by the UI's save poll.
	public static bool saveError = false;
	public static bool isOutOfMemoryError = false;

	// Adverts: this build shows none.
	public static bool enableInHouseInterstitial = false;
	public static bool ShowAd = false;
	public static float AdTimer = 0;

	public static bool forceClubImageUpdate = false;
	/// <summary>Set when the server could not be reached, so server lists show an error.</summary>
	public static bool ShowOffineText = false;

	/// <summary>One club's part of the manager's career: a record per season there.</summary>
	public class ManagerCareerEntry
	{
		public Dictionary<int, ManagerSeasonRecord> seasonHistory = new Dictionary<int, ManagerSeasonRecord>();
	}

	public class ManagerSeasonRecord
	{
		public int gamesPlayed;
		public int wins;
		public int draws;
		public int loses;
		public double gamePoints;
	}

	/// <summary>The manager of the club career and the clubs he has managed.</summary>
	public class ManagerProfile
	{
		public string managerName = string.Empty;
		public Dictionary<int, ManagerCareerEntry> CareerHistory = new Dictionary<int, ManagerCareerEntry>();

		public int GetGamesPlayedCurrentClub()
		{
			ManagerCareerEntry entry;
			if (!CareerHistory.TryGetValue(GetCurrentUserClubID(), out entry))
			{
				return 0;
			}
			int games = 0;
			foreach (ManagerSeasonRecord season in entry.seasonHistory.Values)
			{
				games += season.gamesPlayed;
			}
			return games;
		}
	}

	/// <summary>Shop prices in the player's currency, as the store gives them.</summary>
	public class ShopPricesData
	{
		public List<float> prices = new List<float>();
		public string currencyCode = string.Empty;
	}

	public bool DEBUG_TOOLS_PROCESSING = false;
	public bool debugUnlimitedTraining = false;

	// Random numbers
	public int Seed;
	public RNG Random = new RNG();

	// Club game state
	public ManagedClub[] ManagedClub = new ManagedClub[0];
	public int g_currUser = 0;
	public ManagerProfile ManagedProfile = null;
	public Season g_season = new Season();
	private DateTime currentDate;
	private DateTime startDate;
	public bool timeLocked = false;
	public List<int> ChosenCountries = new List<int>();
	public int ManagedCountry;
	public Dictionary<int, ContinentalComp> g_continentalCompetitions = new Dictionary<int, ContinentalComp>();
	public Dictionary<int, BestTeamDictionary> g_TeamOfTheMonth = new Dictionary<int, BestTeamDictionary>();
	public StadiumPiece[] g_StadiumPieces;
	public Transfers transferInstance;
	public int ManagerLevel = 0;
	public int ManagerPoints = 0;
	public int ClubPoints = 0;
	public bool ClubMessagesEnabled = true;
	public bool g_loadingSaveGame = false;

	// Matchday
	public int g_matchday_flowpos;
	public Fixture g_matchday_nextfix;
	public int g_matchday_saveseed;
	public DateTime g_fixtureTime;
	public bool ReturningFromMatchday = false;
	public bool g_bringUpToDate = false;
	public Team[] g_tm = new Team[] { new Team(), new Team() };
	public List<EngineQuick_TmStats> g_eq_tmstats = new List<EngineQuick_TmStats>() { new EngineQuick_TmStats(23), new EngineQuick_TmStats(23) };
	public SeFixtureInfo g_fixInfo = new SeFixtureInfo();
	public List<LiveScoresOutput> g_LiveScores = new List<LiveScoresOutput>();
	public List<LiveScoresOutput> g_allGames = new List<LiveScoresOutput>();
	public List<LiveTableOutput> g_LiveTable = new List<LiveTableOutput>();

	// UI
	public UI ui;
	public Tutorial tutorial = new Tutorial();
	public List<int> screenStack = new List<int>();
	public List<object> screenStackOpts = new List<object>();
	public Dictionary<string, Sprite> cachedPlayerImages = new Dictionary<string, Sprite>();
	public Dictionary<string, Sprite> cachedClubImages = new Dictionary<string, Sprite>();
	public Dictionary<string, Sprite> cachedLeagueImages = new Dictionary<string, Sprite>();
	public bool showRateAppModalOnContinue = false;
	public bool showErrorReportBugModal = false;
	public bool hasShownErrorReportBugModal = false;
	public string processEndOfSeasonErrorLogMessage = string.Empty;

	// Account, as the server knows it
	public bool IsChinaBuild = false;
	public int SMCredits = 0;
	public int NumUnreadSupportMsgs = 0;
	public PackState freePackState = PackState.Offline;
	public int freePackDate;
	public int serverTimeDifference;
	public DateTime epochStart = new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc);
	public ShopPricesData shopPricesData = new ShopPricesData();

	// Name packs (player and club names): the database's own pack is the Ultra World Pack.
	public int CurrentNamePackID = 16;
	public int DatabaseNamePackID = -1;
	public string CurrentNamePackName = "Ultra World Pack";

	/// <summary>The date in the game being played: the tournament's while the international mode runs.</summary>
	public DateTime CurrentDate
	{
		get
		{
			return PlayingInternational() ? InternationalGame.Instance.CurrentDate : currentDate;
		}
		set
		{
			if (PlayingInternational())
			{
				InternationalGame.Instance.CurrentDate = value;
			}
			else
			{
				currentDate = value;
			}
		}
	}

	/// <summary>The date the game being played started on.</summary>
	public DateTime StartDate
	{
		get
		{
			return PlayingInternational() ? InternationalGame.Instance.StartDate : startDate;
		}
		set
		{
			if (PlayingInternational())
			{
				InternationalGame.Instance.StartDate = value;
			}
			else
			{
				startDate = value;
			}
		}
	}

	private static bool PlayingInternational()
	{
		return isInternational && InternationalGame.Instance != null;
	}

	public int smCredits
	{
		get
		{
			return SMCredits;
		}
	}

	/// <summary>
	/// Becomes the game manager and loads the database. A second one comes with the scene loaded
	/// again while the game lives on (back from the match scene): the game sets up that scene's UI,
	/// which carries on after the match, and the second one removes itself.
	/// </summary>
	private void Awake()
	{
		if (instance != null && instance != this)
		{
			instance.ui = UI.GetInstance();
			instance.ui.SetupUI();
			Destroy(gameObject);
			return;
		}
		instance = this;
		IsChinaBuild = Application.identifier.Contains("com.jallevik.sm2018");
		LoadDatabase();
	}

	/// <summary>
	/// Shows the start screen; the first start after the scene is (re)loaded also signs in.
	/// </summary>
	private void Start()
	{
		if (instance != this)
		{
			return;
		}
		if (Constants.runOnce)
		{
			Constants.runOnce = false;
			GameStart();
		}
		else
		{
			InitGame();
		}
	}

	/// <summary>Starts the game: the notifications, the start screen, then the sign-in with the server.</summary>
	public void GameStart()
	{
		NotificationController.InitialiseNotificationsPlugin();
		InitGame();
		GetInitialData();
	}

	/// <summary>Sets up the UI and shows the start screen.</summary>
	public void InitGame()
	{
		ui = UI.GetInstance();
		ui.SetupUI();
		ui.CheckForAndCreateScreenIfNeeded((int)Constants.ScreenNames.MAIN_MENU);
		UI.screens[(int)Constants.ScreenNames.MAIN_MENU].SetActive(true);
		if (isDesktop)
		{
			ui.DrawDesktopStartScreen();
		}
		else
		{
			ui.DrawStartScreen();
		}
	}

	/// <summary>
	/// Signs in with the server: it answers with the customer id (kept in PlayerPrefs
	/// "prefservercid"), the credits, the free pack date and its clock.
	/// </summary>
	public void GetInitialData()
	{
		AjaxRequest ajax = gameObject.AddComponent<AjaxRequest>();
		Dictionary<string, string> data = new Dictionary<string, string>();
		data.Add("action", "getinitialdata");
		data.Add("custid", PlayerPrefs.GetString("prefservercid"));
		data.Add("platform", Application.platform.ToString());
		ajax.Post(data, GetInitialDataCallback);
	}

	private void GetInitialDataCallback(WWW response)
	{
		JSONNode answer = JSON.Parse(response.text);
		if (answer == null || !answer["success"].AsBool)
		{
			freePackState = PackState.Offline;
			ShowOffineText = true;
			return;
		}
		ShowOffineText = false;
		JSONNode customer = answer["CustomerSPData"];
		PlayerPrefs.SetString("prefservercid", (string)customer["CustID"]);
		PlayerPrefs.SetString("prefinterpassexpire", (string)customer["InterPassExpire"]);
		SaveSMCreditValue(customer["Credits"].AsInt);
		freePackDate = customer["FreePackDate"].AsInt;
		int localSeconds = (int)(DateTime.UtcNow - epochStart).TotalSeconds;
		serverTimeDifference = answer["st"].AsInt - localSeconds;
		freePackState = freePackDate <= localSeconds + serverTimeDifference ? PackState.PackAvailable : PackState.CooldownPeriod;
	}

	/// <summary>The account's credit balance, as the server gave it.</summary>
	public void SaveSMCreditValue(int credits)
	{
		SMCredits = credits;
	}

	public void AddClubPoints(int points)
	{
		ClubPoints += points;
	}

	/// <summary>Adds manager points; passing a level's target moves the manager up a level.</summary>
	public void AddManagerPoints(int points)
	{
		ManagerPoints += points;
		while (ManagerLevel < Constants.CONST_MANAGER_LEVEL_POINTS.Length && ManagerPoints >= Constants.CONST_MANAGER_LEVEL_POINTS[ManagerLevel])
		{
			ManagerPoints -= Constants.CONST_MANAGER_LEVEL_POINTS[ManagerLevel];
			ManagerLevel++;
		}
	}

	/// <summary>
	/// A cash amount scaled to the managed club's league: the base amount in an average league
	/// (reputation 10 of 20).
	/// </summary>
	public float GetCashAmount(int baseAmount)
	{
		int clubID = GetCurrentUserClubID();
		if (clubID == 0)
		{
			return baseAmount;
		}
		return baseAmount * (float)Club.GetClubsLeagueReputation((short)clubID) / 10f;
	}

	/// <summary>The manager leaves oldClubID and takes charge of newClubID.</summary>
	public void TakeJobOffer(int newClubID, int oldClubID)
	{
		ManagedClub club = ManagedClub[g_currUser];
		club.ClubID = newClubID;
		club.AssociationID = Club.GetAssociationID(newClubID);
		club.sacked = false;
		if (ManagedProfile != null && !ManagedProfile.CareerHistory.ContainsKey(newClubID))
		{
			ManagedProfile.CareerHistory.Add(newClubID, new ManagerCareerEntry());
		}
	}

	/// <summary>Uses the name pack id (its name is kept when given) and remembers the choice.</summary>
	public void ChangeNamePack(int namePackID, string namePackName)
	{
		CurrentNamePackID = namePackID;
		if (namePackName != string.Empty)
		{
			CurrentNamePackName = namePackName;
		}
		PlayerPrefs.SetInt("selectednamepackid", namePackID);
	}

	/// <summary>Drops the chosen name pack: the database's own names are used.</summary>
	public void UnloadDataPack()
	{
		ChangeNamePack(16, "Ultra World Pack");
	}

	/// <summary>Asks the server for the name packs on offer.</summary>
	public void GetNamePackList()
	{
		AjaxRequest ajax = gameObject.AddComponent<AjaxRequest>();
		Dictionary<string, string> data = new Dictionary<string, string>();
		data.Add("action", "getnamepacks");
		ajax.Post(data, GetNamePackListCallback);
	}

	private void GetNamePackListCallback(WWW response)
	{
		JSONNode answer = JSON.Parse(response.text);
		ShowOffineText = answer == null || !answer["success"].AsBool;
	}

	/// <summary>China build platform sign-in result; this build signs in with GetInitialData.</summary>
	public void LoginResultAction()
	{
		GetInitialData();
	}

	/// <summary>China build platform exit: the application quits.</summary>
	public void doOnesdkExit()
	{
		Application.Quit();
	}

	/// <summary>China build platform profile (customer, name, credits); logged here.</summary>
	public void setOnesdknRoleData(int customerID, string roleName, int credits, string nickName)
	{
		LogConsole("Role data: " + customerID + " " + roleName + " " + credits + " " + nickName);
	}

	public static void LogConsole(string message)
	{
		Debug.Log(message);
	}

	/// <summary>The club the current user manages in the club game, 0 when none.</summary>
	public static int GetCurrentUserClubID()
	{
		if (instance == null || instance.ManagedClub == null || instance.ManagedClub.Length <= instance.g_currUser || instance.ManagedClub[instance.g_currUser] == null)
		{
			return 0;
		}
		return instance.ManagedClub[instance.g_currUser].ClubID;
	}

	/// <summary>The special offer starts at the date the server gave (PlayerPrefs "prefofferdate", UTC).</summary>
	public static DateTime GetSpecialOfferDate()
	{
		DateTime date;
		if (!DateTime.TryParseExact(PlayerPrefs.GetString("prefofferdate"), "yyyy-MM-dd HH:mm:ss", CultureInfo.InvariantCulture, DateTimeStyles.AssumeUniversal | DateTimeStyles.AdjustToUniversal, out date))
		{
			return DateTime.MinValue;
		}
		return date;
	}

	/// <summary>A special offer runs for one day from its date.</summary>
	public static bool CanHaveSpecialOffer()
	{
		DateTime offerDate = GetSpecialOfferDate();
		return offerDate != DateTime.MinValue && DateTime.UtcNow < offerDate.AddSeconds(GlobalVariables.SecondsInOneDay);
	}

	/// <summary>
	/// Advances the club game an hour at a time until the matchday flow stops for the player or
	/// 72 hours have passed.
	/// </summary>
	public IEnumerator Continue()
	{
		yield return Ninja.JumpToUnity;
		for (int hour = 0; hour < 72; hour++)
		{
			if (!timeLocked)
			{
				CurrentDate = CurrentDate.AddHours(1);
			}
			if (Matchday.Process())
			{
				break;
			}
		}
		UI.GetInstance().UpdateTopBar();
	}

	/// <summary>Back from the match scene: the matchday is finished off.</summary>
	public void ResumeGameAfterMatch()
	{
		if (ReturningFromMatchday)
		{
			ui = UI.GetInstance();
			Matchday.ProcessAfterMatchDay();
		}
	}

	/// <summary>The club's first fixture at or after the current time, or null.</summary>
	public NextFixtureInfo GetNextFixture(int clubid)
	{
		if (clubid == 0)
		{
			return null;
		}
		foreach (FixtureSet set in g_season.Schedule.schedule)
		{
			if (set.Date < CurrentDate)
			{
				continue;
			}
			foreach (Fixture fixture in set.Fixtures)
			{
				if (fixture.clubid[0] == clubid || fixture.clubid[1] == clubid)
				{
					NextFixtureInfo info = new NextFixtureInfo();
					info.date = set.Date;
					info.fixture = fixture;
					if (fixture.competitiontype == Competition.COMPETITON_LEAGUE)
					{
						info.leaguedataid = fixture.competitionid;
					}
					return info;
				}
			}
		}
		return null;
	}

	/// <summary>An unplayed fixture of the club on the current day of the club game, or null.</summary>
	public static Fixture ClubHasUnplayedMatchToday(int clubid)
	{
		return FindUnplayedFixture(instance.CurrentDate.Date, instance.CurrentDate.Date.AddDays(1), fixture => fixture.clubid[0] == clubid || fixture.clubid[1] == clubid);
	}

	/// <summary>An unplayed fixture of the club kicking off exactly at thedate, or null.</summary>
	public static Fixture ClubHasUnplayedMatchNow(int clubid, DateTime thedate)
	{
		return FindUnplayedFixture(thedate, thedate.AddTicks(1), fixture => fixture.clubid[0] == clubid || fixture.clubid[1] == clubid);
	}

	/// <summary>Whether the association (country) has an unplayed fixture on the day of thedate.</summary>
	public static bool AssociationHasUnplayedMatch(int associationID, DateTime thedate)
	{
		return FindUnplayedFixture(thedate.Date, thedate.Date.AddDays(1), fixture => fixture.countryid == associationID) != null;
	}

	// The first unplayed fixture (possession still 0) of a set dated from start up to (not
	// including) end that matches.
	private static Fixture FindUnplayedFixture(DateTime start, DateTime end, Predicate<Fixture> match)
	{
		foreach (FixtureSet set in instance.g_season.Schedule.schedule)
		{
			if (set.Date >= end)
			{
				break;
			}
			if (set.Date < start)
			{
				continue;
			}
			Fixture found = set.Fixtures.Find(fixture => fixture.possession[0] == 0 && match(fixture));
			if (found != null)
			{
				return found;
			}
		}
		return null;
	}

	/// <summary>
	/// Readies a club fixture: the random generator is seeded from the game seed, the kick-off time
	/// and both clubs, so the fixture plays the same however often it is prepared, and both team
	/// slots take their club (the managed club its own line-up).
	/// </summary>
	public static void PreFixture(Fixture fixture, DateTime fixturetime)
	{
		instance.Random.SetSeed((instance.Seed + fixturetime.GetEpochSeconds() + fixture.clubid[0] + fixture.clubid[1]) * 1234 % 32768);
		for (int side = 0; side < 2; side++)
		{
			Team team = instance.g_tm[side];
			team.clubid = fixture.clubid[side];
			if (team.clubid == GetCurrentUserClubID())
			{
				ManagedClub club = instance.ManagedClub[instance.g_currUser];
				Array.Copy(club.Lineup, team.lineup, Math.Min(club.Lineup.Length, team.lineup.Length));
				team.formationid = club.FormationID;
				team.tacklingstyle = club.TacklingStyle;
			}
		}
	}

	/// <summary>After a club fixture the league tables are brought up to date.</summary>
	public static void PostFixture(Fixture fixture, DateTime fixturetime)
	{
		Helpers.calculateTableEntries();
	}

	/// <summary>Hands a club fixture to the live match engine: seed, date, stadium, crowd and clubs.</summary>
	public static void LoadFixtureToSE(Fixture fixture, DateTime fixturetime, int fixtureseed)
	{
		SeFixtureInfo.SeFixtureInfoData info = instance.g_fixInfo.fixtureInfo;
		info.seed = fixtureseed;
		info.date = fixturetime.ToString();
		info.stadium = StadiumData.GetName(fixture.stadiumid);
		info.capacity = StadiumData.GetSize(fixture.stadiumid);
		info.attendance = fixture.attendance;
		info.home = new SeFixtureInfo.SeFixtureInfoTeamData();
		info.home.clubDataID = fixture.clubid[0];
		info.home.name = Club.GetName(fixture.clubid[0]);
		info.away = new SeFixtureInfo.SeFixtureInfoTeamData();
		info.away.clubDataID = fixture.clubid[1];
		info.away.name = Club.GetName(fixture.clubid[1]);
	}

	/// <summary>Shows the blank image of its kind (player, club crest or league badge).</summary>
	public void LoadDefaultImage(string fileName, Image image)
	{
		string placeholder = "noimagefoundplayer";
		if (fileName.Contains("/clubs/"))
		{
			placeholder = "noimagefoundclub";
		}
		else if (fileName.Contains("/leagues/"))
		{
			placeholder = "noimagefoundleague";
		}
		image.sprite = Resources.Load<Sprite>(placeholder);
	}

	/// <summary>
	/// Shows an image by file name: from the memory cache, else the disk cache (a folder named
	/// cacheName in the data folder), else downloaded from url (or, failing that, from baseUrl) and
	/// kept in both caches.
	/// </summary>
	public IEnumerator LoadImage(string url, string fileName, Image image, Dictionary<string, Sprite> cache, string cacheName, string baseUrl)
	{
		yield return StartCoroutine(FetchImage(url, fileName, cache, cacheName, baseUrl));
		Sprite sprite;
		if (image != null && cache.TryGetValue(fileName, out sprite))
		{
			image.sprite = sprite;
		}
	}

	/// <summary>Fetches every image (address to file name) into the cache.</summary>
	public IEnumerator GetClubImages(Dictionary<string, string> images, Dictionary<string, Sprite> cache, string cacheName)
	{
		foreach (KeyValuePair<string, string> image in images)
		{
			yield return StartCoroutine(FetchImage(image.Key, image.Value, cache, cacheName, string.Empty));
		}
	}

	private IEnumerator FetchImage(string url, string fileName, Dictionary<string, Sprite> cache, string cacheName, string baseUrl)
	{
		if (cache.ContainsKey(fileName))
		{
			yield break;
		}
		string cacheFile = Path.Combine(Application.persistentDataPath, cacheName, Path.GetFileName(fileName));
		byte[] bytes = null;
		if (File.Exists(cacheFile))
		{
			bytes = File.ReadAllBytes(cacheFile);
		}
		else
		{
			WWW download = new WWW(url);
			yield return download;
			if (!string.IsNullOrEmpty(download.error) && baseUrl != string.Empty)
			{
				download = new WWW(baseUrl + fileName);
				yield return download;
			}
			if (string.IsNullOrEmpty(download.error))
			{
				bytes = download.bytes;
				Directory.CreateDirectory(Path.GetDirectoryName(cacheFile));
				File.WriteAllBytes(cacheFile, bytes);
			}
		}
		Texture2D texture = new Texture2D(2, 2);
		if (bytes != null && texture.LoadImage(bytes) && !cache.ContainsKey(fileName))
		{
			cache.Add(fileName, Sprite.Create(texture, new Rect(0, 0, texture.width, texture.height), new Vector2(0.5f, 0.5f)));
		}
	}
}

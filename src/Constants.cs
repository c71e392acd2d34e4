using System.Collections.Generic;

/// <summary>
/// Fixed values shared by the whole game: screen ids, overlay elements, tactic and result enums,
/// position bits, the tournament calendar and the manager level tables.
/// </summary>
public class Constants
{
	/// <summary>
	/// Club mode screen ids, the keys of UI.screens for the club shell. 0 is the start screen and 4
	/// the home (overview) screen; 2 and 22 are the club picker screens, which have no page name.
	/// </summary>
	public enum ScreenNames
	{
		MAIN_MENU = 0,
		FINANCES = 1,
		INBOX = 3,
		OVERVIEW = 4,
		SQUAD = 5,
		TRANSFER_TARGETS = 6,
		STADIUM = 7,
		SHOP = 8,
		TACTICS = 9,
		LEAGUE_TABLES = 10,
		SCHEDULE = 11,
		MATCHPREVIEW = 12,
		TRAINING = 13,
		MATCHREPORT = 14,
		MANAGER_SCREEN = 15,
		YOUTH = 16,
		MEDICAL = 17,
		CLUB_LIST = 18,
		CUP_DRAW = 19,
		SCOUTING = 20,
		CONTINENTAL_COMPETITION = 21,
		CLUB_TRANSFERS = 23,
		CLUB_SEARCH = 24,
		PLAYER_SEARCH = 25,
		PLAYER_COMPARE = 26,
		UNMANAGED_SQUAD = 27,
		UNMANAGED_PLAYERS = 28,
		UNMANAGED_SCHEDULE = 29,
		UNMANAGED_TRANSFERS = 30,
		UNMANAGED_STADIUM = 31,
		OPPONENT_OVERVIEW = 32,
		INBOX_MESSAGE = 33,
		MATCHDAY_VIEW = 34,
		NATIONS_CUP_5 = 35,
		YOUR_FILES = 36,
		FACILITY_UPGRADE_TREE = 37,
		TOP_BAR = 38,
		FACILITIES = 41,
		MANAGER_PROFILE = 45
	}

	/// <summary>
	/// International mode screen ids, the keys UI.CreateInternationalScreen builds (201 is the team
	/// select screen). MatchDay has no screen of its own: it marks the live matchday.
	/// </summary>
	public enum ScreenIDs
	{
		Overview = 202,
		Squad = 203,
		Comps = 204,
		Schedule = 205,
		Tactics = 206,
		MatchDayFix = 207,
		MatchPreview = 208,
		MatchReport = 209,
		OppSquad = 210,
		TransferSearch = 211,
		ScheduleOpp = 212,
		MatchDay = 213,
		EndSeason = 214,
		InfoStats = 215
	}

	public enum OverlayElement
	{
		TOP_BAR,
		SIDE_BAR,
		MODAL_CONTROLLER
	}

	public enum ScreenBottomBars
	{
		UNMANAGED_CLUB_BOTTOM_BAR
	}

	/// <summary>
	/// What an AI tactic review changed. Flags, so a review can report a substitution and a swap at
	/// once.
	/// </summary>
	[System.Flags]
	public enum TacticChange
	{
		NONE = 0,
		ATTACKING = 1,
		DEFENSIVE = 2,
		SUB = 4,
		SWAPPLAYER = 8
	}

	public enum MatchOutcome
	{
		Won,
		Drawn,
		Lost
	}

	/// <summary>
	/// ManagedClub.MatchdayType values: 0 plays the match in the quick engine; 1 is the live 2D
	/// pitch.
	/// </summary>
	public enum MatchdayType
	{
		SIM = 0,
		INSANE = 2
	}

	/// <summary>Message types of the club inbox, as passed to Messages.Add.</summary>
	public enum ClubMessage
	{
		CLUB_MESSAGE_RESULT = 1,
		CLUB_MESSAGE_UPSET_WIN = 2,
		CLUB_MESSAGE_UPSET_DEFEAT = 3
	}

	/// <summary>Single position bits, as in PlayerData.Position (1 is the goalkeeper).</summary>
	public enum PlayerPosition
	{
		PLAYER_POS_GK = 1
	}

	/// <summary>
	/// Position bit masks. A position is one of 16 bits: bit 0 the goalkeeper, bits 1 to 3 the
	/// defenders, bits 4 to 12 the midfielders and bits 13 to 15 the forwards.
	/// </summary>
	public const int PROPLAYER_GK = 1;
	public const int PROPLAYER_DEF = 14;
	public const int PROPLAYER_MID = 8176;
	public const int PROPLAYER_ATT = 57344;

	/// <summary>Players a club needs available before a matchday: eleven and seven substitutes.</summary>
	public const int NUM_SQUAD_PLAYERS = 18;

	/// <summary>
	/// Mentality shifts an AI team applies, by aim (draw is fine, wants a win, must win), then by time
	/// segment (0: before 45', 1: to 60', 2: to 80', 3: after) and game state (0 leading, 1 level, 2
	/// behind).
	/// </summary>
	public static int[][] g_team_aims_drawok = new int[][]
	{
		new int[] { 0, 0, 0 },
		new int[] { 0, 0, 1 },
		new int[] { -1, 0, 1 },
		new int[] { -1, -1, 1 }
	};
	public static int[][] g_team_aims_win = new int[][]
	{
		new int[] { 0, 0, 0 },
		new int[] { 0, 0, 1 },
		new int[] { 0, 1, 1 },
		new int[] { -1, 1, 2 }
	};
	public static int[][] g_team_aims_mustwin = new int[][]
	{
		new int[] { 0, 1, 1 },
		new int[] { 0, 1, 2 },
		new int[] { 0, 2, 2 },
		new int[] { 0, 2, 3 }
	};

	/// <summary>Language codes (as stored in PlayerPrefs "PrefLang") with their names. Only English
	/// strings ship with the game.</summary>
	public static Dictionary<string, string> AVAILABLE_LANGUAGES = new Dictionary<string, string>
	{
		{ "en_EN", "English" }
	};

	public static bool LIVE_SCORES_ENABLED = true;
	public static bool INTERNATIONAL_ENABLED = true;
	public static bool INTERNATIONAL_BETA_MODE = true;

	/// <summary>Set while a saved game is being loaded.</summary>
	public static bool isGameLoading = false;
	/// <summary>Set when the scene is reloaded, so one-off start-up work runs again.</summary>
	public static bool runOnce = true;

	/// <summary>
	/// Tournament calendar in epoch seconds (UTC). The tournament starts on 1 June 2018, the squad
	/// deadline is 10 June, the groups play from mid June, then the last 16 (one date per fixture,
	/// in bracket order), the quarter-finals, the semi-finals, the third-place play-off (15 July)
	/// and the final (16 July).
	/// </summary>
	public static List<int> INTERNATIONAL_FRIENDLY_DATES = new List<int>
	{
		1528297200, // 06/06/2018 15:00
		1528556400  // 09/06/2018 15:00
	};
	public static List<int> INTERNATIONAL_LAST16_DATES = new List<int>
	{
		1530374400, // 30/06/2018 16:00
		1530388800, // 30/06/2018 20:00
		1530460800, // 01/07/2018 16:00
		1530475200, // 01/07/2018 20:00
		1530547200, // 02/07/2018 16:00
		1530561600, // 02/07/2018 20:00
		1530633600, // 03/07/2018 16:00
		1530648000  // 03/07/2018 20:00
	};
	public static List<int> INTERNATIONAL_QUARTER_DATES = new List<int>
	{
		1530892800, // 06/07/2018 16:00
		1530907200, // 06/07/2018 20:00
		1530979200, // 07/07/2018 16:00
		1530993600  // 07/07/2018 20:00
	};
	public static List<int> INTERNATIONAL_SEMI_DATES = new List<int>
	{
		1531252800, // 10/07/2018 20:00
		1531339200  // 11/07/2018 20:00
	};

	/// <summary>
	/// Teams free play may not pick: the eight strongest sides, which need a ticket or a pass. Ids
	/// are CountryData ids.
	/// </summary>
	public static List<int> INTERNATIONAL_RESTRICTED_CLUBS = new List<int>
	{
		32, // Brazil
		81, // Germany
		68, // Spain
		74, // France
		13, // Argentina
		20, // Belgium
		53, // Croatia
		181 // Portugal
	};

	/// <summary>Manager points needed to pass each manager level.</summary>
	public static int[] CONST_MANAGER_LEVEL_POINTS = new int[] { 100, 250, 450, 700, 1000, 1400, 1900, 2500, 3200, 4000 };
	/// <summary>Manager points for a league or cup win.</summary>
	public const int CONST_MANAGER_REWARD_WIN_MATCH = 10;
	/// <summary>Club points granted on reaching each manager level.</summary>
	public static ManagerLevelReward[] CONST_MANAGER_LEVEL_REWARDS = new ManagerLevelReward[]
	{
		new ManagerLevelReward { ClubPoints = 1 },
		new ManagerLevelReward { ClubPoints = 1 },
		new ManagerLevelReward { ClubPoints = 2 },
		new ManagerLevelReward { ClubPoints = 2 },
		new ManagerLevelReward { ClubPoints = 3 },
		new ManagerLevelReward { ClubPoints = 3 },
		new ManagerLevelReward { ClubPoints = 4 },
		new ManagerLevelReward { ClubPoints = 4 },
		new ManagerLevelReward { ClubPoints = 5 },
		new ManagerLevelReward { ClubPoints = 5 },
		new ManagerLevelReward { ClubPoints = 6 }
	};
	/// <summary>The club facility trees (stadium, medical, training).</summary>
	public static FacilityTree[] CONST_FACILITY_TECH_TREES = new FacilityTree[] { new FacilityTree(), new FacilityTree(), new FacilityTree() };

	/// <summary>Every single position bit, goalkeeper first.</summary>
	public static int[] GetAllPlayerPositions()
	{
		int[] positions = new int[16];
		for (int i = 0; i < positions.Length; i++)
		{
			positions[i] = 1 << i;
		}
		return positions;
	}

	/// <summary>Every player description (role) id; Helpers.GetPlayerDescriptionString names them.</summary>
	public static int[] GetAllPlayerDescriptions()
	{
		// Descriptions are numbered 1 to 40: keepers first, then defenders, midfielders and forwards.
		int[] descriptions = new int[40];
		for (int i = 0; i < descriptions.Length; i++)
		{
			descriptions[i] = i + 1;
		}
		return descriptions;
	}
}

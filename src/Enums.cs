/// <summary>Shared enumerations of the club game's navigation.</summary>
public static class Enums
{
	/// <summary>
	/// The screens the desktop menus open, by what they show: their ids in
	/// Constants.ScreenNames, for UI.ChangeScreen.
	/// </summary>
	public static class eScreenTypes
	{
		/// <summary>
		/// Each constant is a ScreenNames id cast to int, so menus pass a plain number to
		/// UI.ChangeScreen; this one is 1, the finances screen, and renumbering ScreenNames moves
		/// every constant with it.
		/// </summary>
		public const int CLUB_SCREEN = (int)Constants.ScreenNames.FINANCES;
		/// <summary>
		/// HOME_SCREEN is 4, the overview screen that ScreenNames calls home.
		/// </summary>
		public const int HOME_SCREEN = (int)Constants.ScreenNames.OVERVIEW;
		public const int SQUAD_LIST_SCREEN = (int)Constants.ScreenNames.SQUAD;
		public const int TRANSFER_SCREEN = (int)Constants.ScreenNames.TRANSFER_TARGETS;
		public const int STADIUM_SCREEN = (int)Constants.ScreenNames.STADIUM;
		public const int SHOP_SCREEN = (int)Constants.ScreenNames.SHOP;
		public const int FORMATION_SCREEN = (int)Constants.ScreenNames.TACTICS;
		public const int COMPETITION_SCREEN = (int)Constants.ScreenNames.LEAGUE_TABLES;
		public const int CLUB_SCHEDULE_SCREEN = (int)Constants.ScreenNames.SCHEDULE;
		public const int TRAINING_SCREEN = (int)Constants.ScreenNames.TRAINING;
		public const int MANAGER_SCREEN = (int)Constants.ScreenNames.MANAGER_SCREEN;
		public const int YOUTH_SCREEN = (int)Constants.ScreenNames.YOUTH;
		public const int SCOUTING_SCREEN = (int)Constants.ScreenNames.SCOUTING;
		/// <summary>
		/// The three search constants take ids 23, 24 and 25 in order: CLUB_TRANSFERS, CLUB_SEARCH
		/// and PLAYER_SEARCH.
		/// </summary>
		public const int ADVANCED_PLAYER_SEARCH_SCREEN = (int)Constants.ScreenNames.CLUB_TRANSFERS;
		public const int CLUB_SEARCH_SCREEN = (int)Constants.ScreenNames.CLUB_SEARCH;
		public const int SEARCH_CLUB_SCREEN = (int)Constants.ScreenNames.PLAYER_SEARCH;
		/// <summary>
		/// CUP_SCREEN is 35 and COMMUNITY_SCREEN is 36.
		/// </summary>
		public const int CUP_SCREEN = (int)Constants.ScreenNames.NATIONS_CUP_5;
		public const int COMMUNITY_SCREEN = (int)Constants.ScreenNames.YOUR_FILES;
		public const int FACILITIES_SCREEN = (int)Constants.ScreenNames.FACILITIES;
		/// <summary>
		/// CLUB_TRANSFER_SCREEN is 45, the MANAGER_PROFILE id; the CLUB_TRANSFERS id, 23, belongs
		/// to ADVANCED_PLAYER_SEARCH_SCREEN.
		/// </summary>
		public const int CLUB_TRANSFER_SCREEN = (int)Constants.ScreenNames.MANAGER_PROFILE;
	}
}

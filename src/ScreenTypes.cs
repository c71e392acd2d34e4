/// <summary>
/// The competition screens the competition tabs open, by kind of competition: their ids in
/// Constants.ScreenNames, for UI.ChangeScreen.
/// </summary>
public static class ScreenTypes
{
	public const int LEAGUE = (int)Constants.ScreenNames.LEAGUE_TABLES;
	public const int CONTINENTAL_CUP = (int)Constants.ScreenNames.CONTINENTAL_COMPETITION;
	public const int CUP = (int)Constants.ScreenNames.NATIONS_CUP_5;
}

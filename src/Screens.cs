/// <summary>Screens by what they show: their ids in Constants.ScreenNames.</summary>
public enum Screens
{
	// The clubs of a league.
	Club = (int)Constants.ScreenNames.CLUB_LIST
}

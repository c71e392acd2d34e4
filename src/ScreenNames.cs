/// <summary>
/// International screens by what they are opened for: their ids in Constants.ScreenIDs.
/// </summary>
public enum ScreenNames
{
	SQUADSCREEN_INTERNATIONAL = (int)Constants.ScreenIDs.Squad,
	// Taking a player out of the squad opens the player search for the one to replace him.
	PLAYER_REMOVE_CONFIRMATION_BRAZIL = (int)Constants.ScreenIDs.TransferSearch
}

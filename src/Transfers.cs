/// <summary>
/// The transfer market's state of the game being played, saved with it. Respawning gives a club a
/// new young player in place of a retired one.
/// </summary>
public class Transfers
{
	static Transfers instance = new Transfers();

	public static Transfers GetInstance()
	{
		return instance;
	}

	/// <summary>
	/// Starts the market afresh, for a new or reloaded game.
	/// </summary>
	public static void ResetTransferData()
	{
		instance = new Transfers();
	}

	/// <summary>
	/// Adds a respawned 18-year-old who plays the given position to the club's squad. False when
	/// no player could be respawned.
	/// </summary>
	public static bool RespawnPlayerForClub(int clubID, Constants.PlayerPosition position)
	{
		int playerID = InternationalGame.giveRespawnToClub(clubID, (int)position);
		if (playerID == 0)
		{
			return false;
		}
		Game.instance.g_ClubPlayer[clubID].AddPlayerNonStatic(clubID, playerID, Game.instance.CurrentDate);
		return true;
	}
}

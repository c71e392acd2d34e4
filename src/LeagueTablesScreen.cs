using UnityEngine;

/// <summary>
/// The club game's league tables. The club game is not rebuilt here, so it only keeps which
/// league it shows (0: the managed club's).
/// </summary>
public class LeagueTablesScreen : MonoBehaviour
{
	public int leagueDataID;

	public void drawLeagueTablesScreen(int leagueDataID)
	{
		this.leagueDataID = leagueDataID;
	}
}

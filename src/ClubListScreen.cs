using UnityEngine;

/// <summary>
/// The club game's list of the clubs of a league. The club game is not rebuilt here, so it only
/// keeps which league it lists.
/// </summary>
public class ClubListScreen : MonoBehaviour
{
	public int leagueDataID;

	public void drawClubList(int leagueDataID)
	{
		this.leagueDataID = leagueDataID;
	}
}

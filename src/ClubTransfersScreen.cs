using UnityEngine;

/// <summary>
/// The club game's list of a club's transfers (0: the managed club). The club game is not rebuilt
/// here, so it only keeps which club it shows.
/// </summary>
public class ClubTransfersScreen : MonoBehaviour
{
	public int clubID;

	public void DrawClubTransfers(int clubID = 0)
	{
		this.clubID = clubID;
	}
}

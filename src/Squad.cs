using UnityEngine;

/// <summary>
/// The club game's squad screen, of the managed club or another. The club game is not rebuilt
/// here, so it only keeps which club it shows.
/// </summary>
public class Squad : MonoBehaviour
{
	public int clubID;

	public void DrawSquad(int clubID)
	{
		this.clubID = clubID;
	}
}

using UnityEngine;

/// <summary>
/// The club game's schedule screen, of the managed club (0) or another. The club game is not
/// rebuilt here, so it only keeps which club it shows.
/// </summary>
public class ScheduleScreen : MonoBehaviour
{
	public int clubID;

	public void drawScheduleScreen(int clubID = 0)
	{
		this.clubID = clubID;
	}
}

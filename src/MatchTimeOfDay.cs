using UnityEngine;

/// <summary>
/// Sits on the match scene's sun and sets the time of day a match is played at.
/// </summary>
public class MatchTimeOfDay : MonoBehaviour
{
	// Sun elevation, in degrees, for an afternoon, an evening and a night match.
	private static readonly float[] SUN_ELEVATION = { 50f, 15f, -30f };

	/// <summary>
	/// Picks a random time of day and places the sun: its elevation follows the time of day, and
	/// its heading the orientation of the home stadium (one heading per stadium id).
	/// </summary>
	public void RandomiseTimeOfDay(int stadiumDataID)
	{
		int timeOfDay = Random.Range(0, SUN_ELEVATION.Length);
		float heading = (stadiumDataID * 37) % 360;
		transform.rotation = Quaternion.Euler(SUN_ELEVATION[timeOfDay], heading, 0f);
	}
}

using UnityEngine;

/// <summary>
/// The club game's continental competition screen. The club game is not rebuilt here, so it only
/// keeps which competition it shows.
/// </summary>
public class ContinentalCompScreen : MonoBehaviour
{
	public int compID;

	public void drawContinentalCompScreen(int compID)
	{
		this.compID = compID;
	}
}

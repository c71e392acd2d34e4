using UnityEngine;

/// <summary>
/// The club game's cup screen. The club game is not rebuilt here, so it only keeps which cup it
/// shows.
/// </summary>
public class CupScreen : MonoBehaviour
{
	public Cup cup;

	public void drawCupScreen(Cup cup)
	{
		this.cup = cup;
	}
}

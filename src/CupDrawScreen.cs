using UnityEngine;

/// <summary>
/// The club game's cup draws: a cup's next round, or a continental competition's groups. The club
/// game is not rebuilt here, so it only keeps which draw it shows.
/// </summary>
public class CupDrawScreen : MonoBehaviour
{
	public Cup cup;
	public ContinentalComp continentalComp;
	public bool drawDone;

	public void drawCupDrawScreen(Cup cup, bool drawDone)
	{
		this.cup = cup;
		this.drawDone = drawDone;
	}

	public void drawGroupDrawScreen(ContinentalComp continentalComp)
	{
		this.continentalComp = continentalComp;
	}
}

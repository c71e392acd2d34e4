using UnityEngine;

/// <summary>
/// The club game's tactics screen. redraw asks for the line-up to be drawn again; the club game
/// is not rebuilt here, so drawing only answers that.
/// </summary>
public class TacticsScreen : MonoBehaviour
{
	public bool redraw;

	public void DrawTacticsScreen()
	{
		redraw = false;
	}
}

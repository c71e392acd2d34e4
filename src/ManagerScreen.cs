using UnityEngine;

/// <summary>
/// The club game's manager screen and its pages. The club game is not rebuilt here, so it only
/// keeps which page it shows.
/// </summary>
public class ManagerScreen : MonoBehaviour
{
	public enum ScreenTypes
	{
		Profile
	}

	public ScreenTypes shownPage;

	public void DrawManagerScreen(ScreenTypes page)
	{
		shownPage = page;
	}
}

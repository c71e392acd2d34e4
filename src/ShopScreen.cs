using UnityEngine;

/// <summary>
/// The club game's shop and its pages (the side bar's shop tabs, in this order). The club game is
/// not rebuilt here, so it only keeps which page it shows.
/// </summary>
public class ShopScreen : MonoBehaviour
{
	public enum ScreenTypes
	{
		Bundles,
		Cash,
		Points,
		Credits,
		Spotlight
	}

	public ScreenTypes shownPage;

	public void DrawShopScreen(ScreenTypes page)
	{
		shownPage = page;
	}
}

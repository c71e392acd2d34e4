using UnityEngine;

/// <summary>
/// The club game's transfer market and its lists (the side bar's transfer tabs, in this order).
/// The club game is not rebuilt here, so it only keeps which list it shows.
/// </summary>
public class TransferScreen : MonoBehaviour
{
	public enum ScreenTypes
	{
		TransferList,
		LoanList,
		ShortList,
		FreeTransferList,
		AllTransfers
	}

	public ScreenTypes shownList;

	public void drawScreen(ScreenTypes list)
	{
		shownList = list;
	}
}

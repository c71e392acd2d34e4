using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The club game's finances screen: the managed club's balance.
/// </summary>
public class FinanceScreen : MonoBehaviour
{
	public void drawFinanceScreen()
	{
		transform.Find("Balance/Text").GetComponent<Text>().text = Helpers.GetValueText(Game.instance.ManagedClub[Game.instance.g_currUser].Balance, true);
	}
}

using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The club game's search for clubs by name. Its search is the name typed in its input field.
/// </summary>
public class SearchClubScreen : MonoBehaviour
{
	public static void resetSearch()
	{
		GameObject screen = UI.screens.ContainsKey((int)Constants.ScreenNames.PLAYER_SEARCH) ? UI.screens[(int)Constants.ScreenNames.PLAYER_SEARCH] : null;
		if (screen != null)
		{
			screen.transform.Find("InputField").GetComponent<InputField>().text = string.Empty;
		}
	}
}

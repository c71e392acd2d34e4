using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The stadium screen's builder view: the stadium's name, and its edit mode (which hides the edit
/// panel).
/// </summary>
public class StadiumBuilder : MonoBehaviour
{
	public void SetupStadiumInfo()
	{
		int clubID = StadiumScreen.UnmanagedClubID != -1 ? StadiumScreen.UnmanagedClubID : Game.GetCurrentUserClubID();
		transform.Find("StadiumName").GetComponent<Text>().text = StadiumData.GetName(Club.GetStadiumDataID(clubID));
	}

	public void ToggleEditScreen()
	{
		StadiumBuilderModel model = GetComponentInChildren<StadiumBuilderModel>(true);
		model.inEditMode = !model.inEditMode;
		transform.Find("EditPanel").gameObject.SetActive(!model.inEditMode);
	}
}

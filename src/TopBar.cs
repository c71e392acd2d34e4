using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The club game's top bar: the managed club's name, or an opposing club's on that club's screens.
/// </summary>
public class TopBar : MonoBehaviour
{
	GameObject teamName;
	GameObject oppTeamName;

	public void Init()
	{
		teamName = transform.Find("TeamName").gameObject;
		oppTeamName = transform.Find("OppTeamName").gameObject;
		teamName.GetComponent<Text>().text = Club.GetName(Game.GetCurrentUserClubID());
		transform.Find("ClubPoints/managerName").GetComponent<Text>().text = ManagerData.GetName(0);
	}

	public void ShowManagedClub()
	{
		if (teamName == null)
		{
			Init();
		}
		teamName.SetActive(true);
		oppTeamName.SetActive(false);
	}

	public void ShowUnmanagedClub(int clubID)
	{
		if (teamName == null)
		{
			Init();
		}
		oppTeamName.GetComponent<Text>().text = Club.GetName(clubID);
		teamName.SetActive(false);
		oppTeamName.SetActive(true);
	}
}

using UnityEngine;

/// <summary>
/// The club game's youth academy: its players (sub-screen 1) or its tree of upgrades (2).
/// </summary>
public class YouthScreen : FacilitiesTechTree
{

	public void SwitchScreens(int screen)
	{
		ShowSubScreen("PlayersContainer", screen);
	}
}

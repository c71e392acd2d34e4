using UnityEngine;

/// <summary>
/// The club game's scouting facility: its scouts (sub-screen 1) or its tree of upgrades (2), and
/// the blob counting the scout reports not yet seen.
/// </summary>
public class ScoutScreen : FacilitiesTechTree
{
	public void switchScreens(int screen)
	{
		ShowSubScreen("ScoutsContainer", screen);
	}

	public void UpdateScoutBlobs()
	{
		UI.GetInstance().UpdateCountBlob(transform.Find("ScoutBlob").gameObject, Scouting.GetNumScoutingBlobs());
	}
}

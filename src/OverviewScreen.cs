using UnityEngine;

/// <summary>
/// The club game's home screen, of the managed club (0) or another. The club game is not rebuilt
/// here: it keeps which club it shows and keeps its facilities count blob up to date.
/// </summary>
public class OverviewScreen : MonoBehaviour
{
	public int clubID;

	public void DrawOverviewScreen(int clubID)
	{
		this.clubID = clubID;
		UpdateFacilitiesBlobs();
	}

	/// <summary>The facilities tab's blob counts the upgrades that can be bought now.</summary>
	public void UpdateFacilitiesBlobs()
	{
		UI.GetInstance().UpdateCountBlob(transform.Find("Headers/FacilitiesTab/FacilitiesBlob").gameObject, Facilities.GetFacilitiesBlobCount());
	}
}

using UnityEngine;

/// <summary>
/// The club game's facilities overview: how many upgrades can be bought now.
/// </summary>
public class FacilitiesOverviewScreen : MonoBehaviour
{
	public void DrawFacilitiesOverviewScreen()
	{
		UI.GetInstance().UpdateCountBlob(transform.Find("FacilitiesBlob").gameObject, Facilities.GetFacilitiesBlobCount());
	}
}

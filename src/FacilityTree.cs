using System.Collections.Generic;

/// <summary>
/// A facility's tree of upgrades (Constants.CONST_FACILITY_TECH_TREES): the club game's data,
/// which this build does not ship, so the trees hold none.
/// </summary>
public class FacilityTree
{
	public List<FacilityUnlockable> Unlockables = new List<FacilityUnlockable>();
}

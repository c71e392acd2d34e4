using UnityEngine;

/// <summary>
/// The club game's training drills. Drills below FIRST_FACILITY_DRILL are the basic ones every
/// club has; the others come with upgrades of the training tree (tree 2), the facility id being
/// the drill id.
/// </summary>
public static class TrainingDrills
{
	const int FIRST_FACILITY_DRILL = 100;

	public static bool IsBasicDrill(int drillID)
	{
		return drillID < FIRST_FACILITY_DRILL;
	}

	public static int Drill2FacilityID(int drillID)
	{
		return drillID;
	}

	public static string getDrillName(int drillID)
	{
		return Translation.GetText("drill-" + drillID);
	}

	public static Sprite GetDrillSprite(int drillID)
	{
		return Resources.Load<Sprite>("Drills/drill" + drillID);
	}
}

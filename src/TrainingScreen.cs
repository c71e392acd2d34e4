using UnityEngine;

/// <summary>
/// The club game's training facility: its drills (sub-screen 1) or its tree of upgrades (2), and
/// whether training is unlimited (a debug setting).
/// </summary>
public class TrainingScreen : FacilitiesTechTree
{
	public bool unlimitedTraining;

	public void switchScreens(int screen)
	{
		ShowSubScreen("DrillsContainer", screen);
	}

	public void EnableUnlimitedTraining()
	{
		unlimitedTraining = true;
	}

	public void DisableUnlimitedTraining()
	{
		unlimitedTraining = false;
	}

	/// <summary>The attributes a drill trains, as its text says.</summary>
	public static string getDrillAttributesString(int drillID)
	{
		return Translation.GetText("drill-attributes-" + drillID);
	}
}

using UnityEngine;

/// <summary>
/// Managers' names. The user (manager 0) is called by the username he chose, kept in the
/// preferences, or the default manager title until he chooses one. The data has no names for the
/// other managers, who are shown by the default title.
/// </summary>
public class ManagerData
{
	public static string GetName(int managerID)
	{
		string name = managerID == 0 ? PlayerPrefs.GetString("playerusernamekey1234") : string.Empty;
		return string.IsNullOrEmpty(name) ? Translation.GetText("Squad-Manager") : name;
	}
}

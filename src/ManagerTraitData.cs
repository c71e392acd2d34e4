/// <summary>
/// The names and descriptions of the club career's manager traits, by trait id.
/// </summary>
public class ManagerTraitData
{
	public static string getName(int traitID)
	{
		return Translation.GetText("manager-trait-" + traitID);
	}

	public static string getDescription(int traitID)
	{
		return Translation.GetText("manager-trait-desc-" + traitID);
	}
}

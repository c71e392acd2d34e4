/// <summary>
/// The order attributes are listed in on the player screens, by group (technical, physical,
/// mental), for keepers and for outfield players, and the text shown for an attribute that is not
/// known.
/// </summary>
public class AttributesFunctions
{
	static readonly int[] technicalOutfield = new int[] { 18, 19, 16, 15, 17, 10, 11, 20, 21, 22, 23, 24 };
	static readonly int[] technicalKeeper = new int[] { 10, 11, 12, 13, 14, 16 };
	static readonly int[] physical = new int[] { 4, 5, 6, 25, 26 };
	static readonly int[] mentalOutfield = new int[] { 0, 1, 2, 3, 13, 7, 8, 14, 12, 9, 27 };
	static readonly int[] mentalKeeper = new int[] { 0, 1, 2, 3, 8, 15, 9 };

	public static int[] GetTechnicalAttributesDisplayOrder(bool isKeeper)
	{
		return isKeeper ? technicalKeeper : technicalOutfield;
	}

	public static int[] GetPhysicalAttributesDisplayOrder(bool isKeeper)
	{
		return physical;
	}

	public static int[] GetMentalAttributesDisplayOrder(bool isKeeper)
	{
		return isKeeper ? mentalKeeper : mentalOutfield;
	}

	public static string GetHiddenAttributeDisplayString()
	{
		return "??";
	}
}

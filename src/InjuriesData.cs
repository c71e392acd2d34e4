using System.Collections.Generic;

/// <summary>
/// The injuries a player can suffer. g_newInjuries holds, by injury id, the text key of the
/// injury's name at index 0; injuryRanges holds the severity and the range of days out.
/// </summary>
public class InjuriesData
{
	public static Dictionary<int, string[]> g_newInjuries = new Dictionary<int, string[]>()
	{
		{ 0, new string[] { "injury-knock" } },
		{ 1, new string[] { "injury-dead-leg" } },
		{ 2, new string[] { "injury-back-spasm" } },
		{ 3, new string[] { "injury-sprained-ankle" } },
		{ 4, new string[] { "injury-twisted-knee" } },
		{ 5, new string[] { "injury-calf-strain" } },
		{ 6, new string[] { "injury-concussion" } },
		{ 7, new string[] { "injury-hamstring-strain" } },
		{ 8, new string[] { "injury-groin-strain" } },
		{ 9, new string[] { "injury-broken-toe" } },
		{ 10, new string[] { "injury-torn-hamstring" } },
		{ 11, new string[] { "injury-ankle-ligaments" } },
		{ 12, new string[] { "injury-broken-arm" } },
		{ 13, new string[] { "injury-knee-cartilage" } },
		{ 14, new string[] { "injury-broken-leg" } },
		{ 15, new string[] { "injury-cruciate-ligament" } },
	};

	// { severity, minimum days, maximum days } by injury id.
	public static Dictionary<int, int[]> injuryRanges = new Dictionary<int, int[]>()
	{
		{ 0, new int[] { 1, 1, 3 } },
		{ 1, new int[] { 1, 2, 6 } },
		{ 2, new int[] { 2, 3, 10 } },
		{ 3, new int[] { 2, 5, 14 } },
		{ 4, new int[] { 3, 7, 21 } },
		{ 5, new int[] { 3, 7, 21 } },
		{ 6, new int[] { 4, 7, 14 } },
		{ 7, new int[] { 3, 10, 28 } },
		{ 8, new int[] { 4, 10, 28 } },
		{ 9, new int[] { 5, 21, 42 } },
		{ 10, new int[] { 6, 28, 56 } },
		{ 11, new int[] { 6, 35, 70 } },
		{ 12, new int[] { 7, 42, 84 } },
		{ 13, new int[] { 8, 56, 100 } },
		{ 14, new int[] { 9, 90, 150 } },
		{ 15, new int[] { 10, 180, 270 } },
	};

	/// <summary>
	/// The ids of the injuries that can last the given number of days. Empty when none can.
	/// </summary>
	public static List<int> GetInjuryIDsFromLength(int length)
	{
		List<int> ids = new List<int>();
		foreach (KeyValuePair<int, int[]> kvp in injuryRanges)
		{
			if (length >= kvp.Value[1] && length <= kvp.Value[2])
			{
				ids.Add(kvp.Key);
			}
		}
		return ids;
	}
}

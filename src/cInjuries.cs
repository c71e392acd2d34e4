using System.Collections.Generic;

/// <summary>
/// The injury types as the match code picks them: for each injury id of InjuriesData, how severe
/// it is (1 slight to 10 career-threatening) and the range of days it keeps a player out.
/// </summary>
public class cInjuries
{
	public class cInjuredPart
	{
		public int severity;
		public int minDays;
		public int maxDays;
	}

	public static Dictionary<int, cInjuredPart> dataStatic = BuildData();

	static Dictionary<int, cInjuredPart> BuildData()
	{
		Dictionary<int, cInjuredPart> data = new Dictionary<int, cInjuredPart>();
		foreach (KeyValuePair<int, int[]> kvp in InjuriesData.injuryRanges)
		{
			data.Add(kvp.Key, new cInjuredPart() { severity = kvp.Value[0], minDays = kvp.Value[1], maxDays = kvp.Value[2] });
		}
		return data;
	}
}

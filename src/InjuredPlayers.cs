using System.Collections.Generic;

/// <summary>
/// Every injury of the game, by player. The three dictionaries run in parallel: entry i of a
/// player's lists is one injury, from InjuryStart[i] until InjuryEnd[i], of type InjuryType[i].
/// </summary>
public class InjuredPlayers
{
	public Dictionary<int, ListDate> InjuryStart = new Dictionary<int, ListDate>();
	public Dictionary<int, ListDate> InjuryEnd = new Dictionary<int, ListDate>();
	public Dictionary<int, ListInt> InjuryType = new Dictionary<int, ListInt>();
}

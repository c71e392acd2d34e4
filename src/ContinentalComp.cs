using System.Collections.Generic;

public enum ContinentalCompStatus
{
	GroupStage,
	AwaitingCupDraw,
	CupStage
}

/// <summary>
/// A continental club competition: a group stage (groups) followed by a knockout cup.
/// </summary>
public class ContinentalComp
{
	public int competitionid;
	public string name = string.Empty;
	public int numclubs;
	public ContinentalCompStatus Status;
	public List<CupGroup> groups = new List<CupGroup>();
	public Cup cup = new Cup();

	/// <summary>
	/// The name of the game's continental competition with that id, or an empty string.
	/// </summary>
	public static string GetName(int competitionid)
	{
		ContinentalComp comp;
		if (Game.instance != null && Game.instance.g_continentalCompetitions != null && Game.instance.g_continentalCompetitions.TryGetValue(competitionid, out comp))
		{
			return comp.name;
		}
		return string.Empty;
	}
}

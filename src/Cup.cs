using System.Collections.Generic;

/// <summary>
/// A domestic knockout cup of the club game. CompetitionID is the cup's slot within its country
/// (0 and 1 the cups, 2 the shield, 3 the super cup). InCup holds the clubs still in it and Turn
/// its rounds in play order.
/// </summary>
public class Cup
{
	public int CompetitionID;
	public int CountryID;
	public bool DrawIsDue;
	public List<int> InCup = new List<int>();
	public List<Turn> Turn = new List<Turn>();

	/// <summary>
	/// Whether the current season holds the cup in slot competitionID for the country.
	/// </summary>
	public static bool Exists(int countryID, int competitionID)
	{
		return Game.instance != null && Game.instance.g_season != null && Game.instance.g_season.GetCup(countryID, competitionID) != null;
	}
}

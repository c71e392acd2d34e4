using System.Collections.Generic;

/// <summary>
/// One season of the club game: its schedule, leagues and domestic cups.
/// </summary>
public class Season
{
	public int SeasonID;
	public Schedule Schedule = new Schedule();
	public List<League> Leagues = new List<League>();
	public List<Cup> Cups = new List<Cup>();

	/// <summary>
	/// The country's cup in slot competitionID, or null when the country has none there.
	/// </summary>
	public Cup GetCup(int countryID, int competitionID)
	{
		return Cups.Find(c => c.CountryID == countryID && c.CompetitionID == competitionID);
	}
}

/// <summary>
/// One league table of a season: the clubs in table order and their running totals, one array
/// slot per club.
/// </summary>
public class League
{
	public short Round;
	public short NumClubs;
	public short[] ClubID;
	public short[] ClubIX;
	public short[] GamesPld;
	public short[] GamesWon;
	public short[] GamesDrawn;
	public short[] GoalsFor;
	public short[] GoalsAgainst;
	public string[] Form;
	public short AssocID;
	public short LeagueDataID;
	public short Division;
}

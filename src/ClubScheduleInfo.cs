using System;

/// <summary>
/// One line of a club's schedule: the fixture with its sides, opponent, competition and result.
/// </summary>
public class ClubScheduleInfo
{
	public Fixture Fixture;
	public DateTime Date;
	public int HomeClubID;
	public int AwayClubID;
	public int OpponentID;
	public int HomeScore;
	public int AwayScore;
	public bool Played;
	public int CompetitionType;
	public int CompetitionID;
	public int CountryID;
}

using System;

/// <summary>
/// A club's next fixture and the date of its set. leaguedataid is null for fixtures outside a
/// league.
/// </summary>
public class NextFixtureInfo
{
	public DateTime date;
	public Fixture fixture;
	public int? leaguedataid;
}

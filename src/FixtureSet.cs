using System;
using System.Collections.Generic;

/// <summary>
/// The fixtures that kick off at one moment.
/// </summary>
public class FixtureSet
{
	public DateTime Date;
	public List<Fixture> Fixtures = new List<Fixture>();
}

/// <summary>
/// A schedule's fixture sets, kept in kick-off order with one set per kick-off time.
/// </summary>
public class FixtureSetList : List<FixtureSet>
{
}

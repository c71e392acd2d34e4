using System;
using System.Collections.Generic;

/// <summary>
/// One round of a competition: the fixtures played on or from Date.
/// </summary>
public class Turn
{
	public DateTime Date;
	public List<Fixture> Fixture = new List<Fixture>();

	public int NumFixtures
	{
		get { return Fixture.Count; }
	}
}

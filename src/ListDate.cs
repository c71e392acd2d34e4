using System;
using System.Collections.Generic;

/// <summary>
/// A list of dates that is saved as a single value; used as a list (one entry per injury).
/// </summary>
public class ListDate
{
	public List<DateTime> List = new List<DateTime>();

	public DateTime this[int index]
	{
		get { return List[index]; }
		set { List[index] = value; }
	}

	public void Add(DateTime date)
	{
		List.Add(date);
	}

	public bool Contains(DateTime date)
	{
		return List.Contains(date);
	}

	public int Count()
	{
		return List.Count;
	}
}

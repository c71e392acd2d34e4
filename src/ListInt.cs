using System.Collections.Generic;

/// <summary>
/// A list of ints that is saved as a single value; used as a list (one entry per injury).
/// </summary>
public class ListInt
{
	public List<int> List = new List<int>();

	public int this[int index]
	{
		get { return List[index]; }
	}

	public void Add(int value)
	{
		List.Add(value);
	}
}

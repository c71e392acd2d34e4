using System.Collections.Generic;

/// <summary>
/// A list of strings that is saved as a single value.
/// </summary>
public class ListString
{
	public List<string> List = new List<string>();
}

using System.Collections.Generic;

/// <summary>
/// A country's football association, as the club career sees it: the clubs that play under it.
/// </summary>
public class Association
{
	/// <summary>
	/// The IDs of the clubs of the club career's database whose association is this country.
	/// </summary>
	public static List<int> GetClubList(int countryID)
	{
		List<int> clubs = new List<int>();
		foreach (KeyValuePair<int, Club> kvp in Game.instance.g_ClubData)
		{
			if (kvp.Value.AssociationID == countryID)
			{
				clubs.Add(kvp.Key);
			}
		}
		return clubs;
	}
}

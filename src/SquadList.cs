using System.Collections.Generic;
using System.Linq;

/// <summary>
/// The squad list of the club game's squad modals: the same list as the international one, which
/// it draws and sorts with.
/// </summary>
public class SquadList : SquadListInternational
{
	public SquadList()
		: base(null, null, 0)
	{
	}

	/// <summary>The players with their ratings, by rating: lowest first when ascending.</summary>
	public static List<KeyValuePair<int, int>> SortSquadByRating(List<int> players, bool ascending)
	{
		IEnumerable<KeyValuePair<int, int>> rated = players.Select(p => new KeyValuePair<int, int>(p, Player.GetRating(p)));
		return (ascending ? rated.OrderBy(p => p.Value) : rated.OrderByDescending(p => p.Value)).ToList();
	}
}

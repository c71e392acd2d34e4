/// <summary>
/// Orderings for lists of player IDs.
/// </summary>
public class CustomSort
{
	/// <summary>
	/// Highest current rating first.
	/// </summary>
	public static int SortByRatingDesc(int playerA, int playerB)
	{
		return Player.GetRatingQuick(playerB).CompareTo(Player.GetRatingQuick(playerA));
	}
}

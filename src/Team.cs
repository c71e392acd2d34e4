using System.Collections.Generic;
using System.Linq;

/// <summary>
/// A side picked for a club career fixture: its lineup (11 starters then the bench), formation,
/// tackling style and set-piece takers (slots of lineup).
/// </summary>
public class Team
{
	public int clubid;
	public int[] lineup = new int[23];
	public int formationid;
	public int tacklingstyle = 3;
	public int penaltytaker;
	public int deadballtaker;
	public int cornertaker;

	/// <summary>
	/// A national team's strength: the sum of the match-day ratings of its best eleven players who
	/// are not injured. Eleven players of 80 give 880; a gap of 60 is about five points a player.
	/// </summary>
	public static int GetStrengthInt(int clubID)
	{
		List<int> ratings = new List<int>();
		foreach (int playerID in InternationalClub.GetPlayers(clubID))
		{
			if (playerID != 0 && !InternationalPlayer.IsInjured(playerID, System.DateTime.MinValue))
			{
				ratings.Add(InternationalPlayer.GetMatchDayRating(playerID));
			}
		}
		return ratings.OrderByDescending(r => r).Take(11).Sum();
	}
}

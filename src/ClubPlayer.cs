using System;
using System.Collections.Generic;

/// <summary>
/// One side's squad: its player IDs and, slot for slot, each player's match-day rating. The
/// international game keeps one per national team (InternationalGame.g_ClubPlayer, keyed by
/// country ID); the club career keeps one per club (Game.g_ClubPlayer).
/// </summary>
public class ClubPlayer
{
	public int[] players = new int[0];
	public int[] matchdayratings = new int[0];

	public int NumPlys
	{
		get { return players.Length; }
	}

	/// <summary>
	/// Adds the player at the end of the squad with his match-day rating of today. The date he
	/// joined is not kept: a squad does not change with the date.
	/// </summary>
	public void AddPlayerNonStatic(int clubID, int playerID, DateTime joinDate)
	{
		int num = players.Length;
		Array.Resize(ref players, num + 1);
		Array.Resize(ref matchdayratings, num + 1);
		players[num] = playerID;
		matchdayratings[num] = InternationalGame.Instance != null ? InternationalPlayer.GetMatchDayRating(playerID) : Player.GetMatchDayRating(playerID, Game.instance.CurrentDate);
	}

	public List<int> GetPlayersNonStatic()
	{
		return new List<int>(players);
	}

	/// <summary>
	/// The squad of a club of the club career, empty for a club without one.
	/// </summary>
	public static List<int> GetPlayers(int clubID)
	{
		ClubPlayer squad;
		if (Game.instance.g_ClubPlayer.TryGetValue(clubID, out squad))
		{
			return squad.GetPlayersNonStatic();
		}
		return new List<int>();
	}
}

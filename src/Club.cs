using System.Collections.Generic;
using System.Linq;

/// <summary>
/// A club of the club career's database (Game.g_ClubData, keyed by club ID), with the streaks the
/// matchday keeps for it. The international tournament ships no clubs, and a national team plays
/// the matches the club code names: so for an ID that is not a club, the getters answer for the
/// national team of that ID (its name, squad and ratings; it has no league, association or
/// manager).
/// </summary>
public class Club
{
	public short ClubDataID;
	public string Name;
	public string HomeColour1;
	public string HomeColour2;
	public string LogoFilename;
	public short AssociationID;
	public short CountryDataID;
	public short LeagueDataID;
	public short StadiumDataID;
	public int ManagerID;
	// The club's standing in its league, 1 to 20.
	public short Reputation;
	public int cleanSheetsTally;
	public int unbeatenTally;
	public int winTally;

	private static Club Get(int clubID)
	{
		Club club;
		Game.instance.g_ClubData.TryGetValue(clubID, out club);
		return club;
	}

	public static string GetName(int clubID)
	{
		Club club = Get(clubID);
		return club != null ? club.Name : InternationalClub.GetName(clubID);
	}

	public static int GetAssociationID(int clubID)
	{
		Club club = Get(clubID);
		return club != null ? club.AssociationID : 0;
	}

	public static int GetCountryDataID(int clubID)
	{
		Club club = Get(clubID);
		return club != null ? club.CountryDataID : clubID;
	}

	public static int GetLeagueDataId(short clubID)
	{
		Club club = Get(clubID);
		return club != null ? club.LeagueDataID : 0;
	}

	public static int GetDivision(short clubID)
	{
		LeagueData league;
		if (Game.instance.g_LeagueData.TryGetValue(GetLeagueDataId(clubID), out league))
		{
			return league.Division;
		}
		return 0;
	}

	public static int GetClubsLeagueReputation(short clubID)
	{
		Club club = Get(clubID);
		return club != null ? club.Reputation : 0;
	}

	/// <summary>
	/// The club's place in its league table this season, from 1, or 0 when it is in none.
	/// </summary>
	public static int GetLeaguePosition(int clubID)
	{
		League league = Helpers.GetLeagueFromSeason(GetLeagueDataId((short)clubID));
		if (league != null)
		{
			for (int i = 0; i < league.NumClubs; i++)
			{
				if (league.ClubID[league.ClubIX[i]] == clubID)
				{
					return i + 1;
				}
			}
		}
		return 0;
	}

	public static int GetManagerID(int clubID)
	{
		Club club = Get(clubID);
		return club != null ? club.ManagerID : 0;
	}

	public static int GetStadiumDataID(int clubID)
	{
		Club club = Get(clubID);
		return club != null ? club.StadiumDataID : InternationalClub.GetHomeStadiumDataID(clubID);
	}

	public static List<int> GetPlayers(int clubID)
	{
		return Get(clubID) != null ? ClubPlayer.GetPlayers(clubID) : InternationalClub.GetPlayers(clubID);
	}

	public static int GetAverageRating(int clubID)
	{
		return Get(clubID) != null ? InternationalClub.AverageRating(GetPlayers(clubID), int.MaxValue) : InternationalClub.GetAverageRating(clubID);
	}

	public static int GetTopFifteenTeamRating(int clubID)
	{
		return Get(clubID) != null ? InternationalClub.AverageRating(GetPlayers(clubID), 15) : InternationalClub.GetTopFifteenTeamRating(clubID);
	}

	/// <summary>
	/// The player with the most goals for the side, or 0 when nobody has scored. The club career
	/// keeps no goal tallies of its own here, so a club has none.
	/// </summary>
	public static int GetTopScorer(int clubID)
	{
		if (Get(clubID) != null || InternationalGame.Instance == null)
		{
			return 0;
		}
		int topScorer = 0;
		int mostGoals = 0;
		foreach (KeyValuePair<int, PlayerStats> kvp in InternationalClub.GetInternationalStats(clubID))
		{
			if (kvp.Value.GS > mostGoals)
			{
				mostGoals = kvp.Value.GS;
				topScorer = kvp.Key;
			}
		}
		return topScorer;
	}
}

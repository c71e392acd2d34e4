using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

/// <summary>
/// What the game knows about a player, by player ID: name, age, positions, ratings, value, wages,
/// description, fitness, morale, injuries, bans and stats. The fixed data (names, birth date,
/// positions, rating, potential) comes from PlayerData. The state that changes over a game (his
/// side, fitness, morale, injuries, bans, the rating in later years) belongs to the international
/// game and is read through InternationalPlayer, which derives from this class; the club career
/// keeps no such state in this port. What the data files do not hold (description, longevity,
/// attributes, the age of peak growth) is derived from the game seed and the player, so it stays
/// the same for the whole game.
/// </summary>
public class Player
{
	// The signing the confirmation and purchase event are about: its kind, credit cost and player.
	public static string signPlayerType = string.Empty;
	public static int signPlayerCost;
	public static int signPlayerPlayerID;

	// Descriptions (player roles): 1 goalkeeper; 10 ball-playing defender, 11 stopper, 12 full
	// back, 13 wing back; 20 ball winner, 21 deep-lying playmaker, 22 box-to-box midfielder, 23
	// wide midfielder, 24 advanced playmaker, 25 winger, 28 central playmaker; 38 poacher, 39
	// complete forward, 40 target man.
	static readonly int[] descriptions = new int[] { 1, 10, 11, 12, 13, 20, 21, 22, 23, 24, 25, 28, 38, 39, 40 };

	// For each description and potential bracket (see GetPotentialAgeRatingBracket), weights
	// indexed by age: how likely the player is to keep growing until that age.
	protected static Dictionary<int, int[][]> _potentialAgeData = BuildPotentialAgeData();

	// The lineup slot left by the last player moved to the reserves, for the one who replaces him.
	static int freedLineupSlot = -1;

	public Player()
	{
	}

	#region Data
	/// <summary>
	/// "F. Surname", or "Forename Surname" when fullName is set. A player with no forename is
	/// named by his surname alone.
	/// </summary>
	public static string GetName(int playerID, bool fullName = false)
	{
		string forename = PlayerData.GetForename(playerID);
		string surname = PlayerData.GetSurname(playerID);
		if (string.IsNullOrEmpty(forename))
		{
			return surname;
		}
		if (fullName)
		{
			return forename + " " + surname;
		}
		return forename.Substring(0, 1) + ". " + surname;
	}

	public static string GetSurname(int playerID)
	{
		return PlayerData.GetSurname(playerID);
	}

	/// <summary>
	/// The name on the shirt: the surname, or the forename when there is none.
	/// </summary>
	public static string GetShortName(int playerID)
	{
		string surname = PlayerData.GetSurname(playerID);
		return string.IsNullOrEmpty(surname) ? PlayerData.GetForename(playerID) : surname;
	}

	public static int GetAge(int playerID)
	{
		return GetAge(playerID, DateTime.MinValue);
	}

	/// <summary>
	/// The player's age in whole years on theDate (today for DateTime.MinValue).
	/// </summary>
	public static int GetAge(int playerID, DateTime theDate)
	{
		if (theDate == DateTime.MinValue)
		{
			theDate = Today();
		}
		DateTime birth = PlayerData.GetDateOfBirth(playerID);
		int age = theDate.Year - birth.Year;
		if (theDate < birth.AddYears(age))
		{
			age--;
		}
		return age;
	}

	/// <summary>
	/// The bits of every position the player can play, or with preferred set the bit of the one he
	/// prefers (0 if none).
	/// </summary>
	public static int GetPosition(int playerID, bool preferred = false)
	{
		return preferred ? (int)PlayerData.GetPreferredPosition(playerID) : (int)PlayerData.GetPosition(playerID);
	}

	/// <summary>
	/// The colour of the player's line: amber keepers, blue defenders, green midfielders, red
	/// forwards.
	/// </summary>
	public static Color GetPositionColour(int playerID)
	{
		int position = GetPosition(playerID, true);
		if (position == 0)
		{
			position = GetPosition(playerID);
		}
		if ((position & 1) != 0)
		{
			return Helpers.HexToColour("FFB300FF");
		}
		if ((position & 14) != 0)
		{
			return Helpers.HexToColour("1E88E5FF");
		}
		if ((position & 8176) != 0)
		{
			return Helpers.HexToColour("43A047FF");
		}
		return Helpers.HexToColour("E53935FF");
	}

	/// <summary>
	/// One of the 16 position bits, drawn from the game's random sequence.
	/// </summary>
	public static int GetRandomPosition()
	{
		return 1 << Game.instance.Random.GetRand(15);
	}

	public static int GetPotential(int playerID)
	{
		if (!PlayerData.PlayerExists(playerID))
		{
			return 0;
		}
		return Game.instance.g_PlayerData[playerID].Potential;
	}

	/// <summary>
	/// The player's role, from his preferred position and his attributes (see descriptions above).
	/// </summary>
	public static int GetDescription(int playerID)
	{
		int position = GetPosition(playerID, true);
		if (position == 0)
		{
			position = GetPosition(playerID);
		}
		int[] a = Attributes.GetAttributesForMatchEngine(playerID, null).attrs;
		if ((position & 1) != 0)
		{
			return 1;
		}
		if ((position & 4) != 0)
		{
			return a[21] + a[20] > a[10] + a[11] ? 10 : 11;
		}
		if ((position & 10) != 0)
		{
			return a[4] + a[18] > a[10] + a[11] ? 13 : 12;
		}
		if ((position & (16 | 32 | 64)) != 0)
		{
			return a[21] + a[13] > a[11] + a[0] ? 21 : 20;
		}
		if ((position & (128 | 512)) != 0)
		{
			return 23;
		}
		if ((position & 256) != 0)
		{
			return a[13] + a[21] > a[14] + a[25] ? 28 : 22;
		}
		if ((position & (1024 | 4096)) != 0)
		{
			return 25;
		}
		if ((position & 2048) != 0)
		{
			return 24;
		}
		if (a[5] + a[6] > a[4] + a[14])
		{
			return 40;
		}
		return a[15] >= a[19] ? 38 : 39;
	}

	/// <summary>
	/// "good" for a player who declines late (one in three), otherwise "average".
	/// </summary>
	public static string GetLongevity(int playerID)
	{
		RNG rng = new RNG(GetGameSeed() * 7919 + playerID * 31 + 5);
		return rng.GetRand(2) == 0 ? "good" : "average";
	}

	/// <summary>
	/// The bracket of a potential for _potentialAgeData: under 70, 70s, 80s, 90 and up.
	/// </summary>
	public static int GetPotentialAgeRatingBracket(int potential)
	{
		if (potential < 70)
		{
			return 0;
		}
		if (potential < 80)
		{
			return 1;
		}
		if (potential < 90)
		{
			return 2;
		}
		return 3;
	}

	/// <summary>
	/// Forgets the profiles derived from the game seed (attributes, and so descriptions), for a new
	/// or loaded game.
	/// </summary>
	public static void InitPlayerProfiles()
	{
		Attributes.ClearCache();
	}
	#endregion

	#region Ratings and money
	public static short GetRating(int playerID)
	{
		return GetRating(playerID, DateTime.MinValue);
	}

	/// <summary>
	/// The rating on theDate: the data's rating up to today, the projected one after.
	/// </summary>
	public static short GetRating(int playerID, DateTime theDate)
	{
		return InternationalPlayer.GetRatingQuick(playerID, theDate);
	}

	public static short GetRatingQuick(int playerID)
	{
		return InternationalPlayer.GetRatingQuick(playerID, DateTime.MinValue);
	}

	public static short GetRatingQuick(int playerID, DateTime theDate)
	{
		return InternationalPlayer.GetRatingQuick(playerID, theDate);
	}

	public static int GetMatchDayRating(int playerID, DateTime theDate)
	{
		return InternationalPlayer.GetMatchDayRating(playerID, theDate);
	}

	/// <summary>
	/// What the player is worth on theDate: 100,000 at a rating of 60, growing by a fifth a point
	/// (about 2 million at 75, 15 million at 85), more for a young player below his potential and
	/// less from 30 on. askingPrice gives what a club asks for him, half as much again. Rounded to
	/// the thousand.
	/// </summary>
	public static long GetValue(int playerID, bool askingPrice = false, DateTime theDate = default(DateTime))
	{
		if (theDate == DateTime.MinValue)
		{
			theDate = Today();
		}
		int rating = GetRatingQuick(playerID, theDate);
		int age = GetAge(playerID, theDate);
		int potential = GetPotential(playerID);
		double value = 100000 * Math.Exp(0.2 * (rating - 60));
		if (age < 24 && potential > rating)
		{
			value *= 1 + (potential - rating) / 20.0;
		}
		else if (age > 29)
		{
			value *= Math.Max(0.2, 1 - 0.15 * (age - 29));
		}
		if (askingPrice)
		{
			value *= 1.5;
		}
		return (long)Math.Round(value / 1000) * 1000;
	}

	/// <summary>
	/// The weekly wage: a 260th of the player's value, rounded to the hundred, 500 at least. It
	/// follows the player, whichever club pays it.
	/// </summary>
	public static int GetWages(int playerID, int clubID, DateTime theDate)
	{
		long value = GetValue(playerID, false, theDate);
		return (int)Math.Max(500, Math.Round(value / 260.0 / 100) * 100);
	}
	#endregion

	#region Status
	public static short GetClubID(int playerID)
	{
		return InternationalPlayer.GetClubID(playerID);
	}

	public static short GetClubID(int playerID, DateTime theDate)
	{
		return InternationalPlayer.GetClubID(playerID, theDate);
	}

	/// <summary>
	/// The association the player plays for: his national side.
	/// </summary>
	public static int GetAssociationID(int playerID)
	{
		return InternationalPlayer.GetClubID(playerID);
	}

	public static int GetFitness(int playerID)
	{
		return InternationalPlayer.GetFitness(playerID, DateTime.MinValue);
	}

	public static int GetFitness(int playerID, DateTime theDate)
	{
		return InternationalPlayer.GetFitness(playerID, theDate);
	}

	public static int GetMorale(int playerID)
	{
		return InternationalPlayer.GetMorale(playerID, DateTime.MinValue);
	}

	public static int GetMorale(int playerID, DateTime theDate)
	{
		return InternationalPlayer.GetMorale(playerID, theDate);
	}

	/// <summary>
	/// The name of a morale from 1 to 10.
	/// </summary>
	public static string GetMoraleName(int morale)
	{
		if (morale >= 9)
		{
			return Translation.GetText("morale-superb");
		}
		if (morale >= 7)
		{
			return Translation.GetText("morale-good");
		}
		if (morale >= 5)
		{
			return Translation.GetText("morale-okay");
		}
		if (morale >= 3)
		{
			return Translation.GetText("morale-poor");
		}
		return Translation.GetText("morale-very-poor");
	}

	/// <summary>
	/// Once a month: players of the managed squad who are in the starting eleven gain a point of
	/// morale, the others lose one.
	/// </summary>
	public static void ProcessMorale()
	{
		ManagedClubInter club = InternationalGame.Instance.ManagedClub[0];
		foreach (int playerID in club.PlayerStatus.Keys.ToList())
		{
			int slot = Array.IndexOf(club.Lineup, playerID);
			InternationalPlayer.ChangeMorale(playerID, (slot >= 0 && slot < 11) ? 1 : -1, false);
		}
	}

	public static bool GetFirstTeam(int playerID)
	{
		return InternationalPlayer.GetFirstTeam(playerID);
	}

	/// <summary>
	/// Takes a managed squad player out of the first team. Unless keepInLineup is set, his lineup
	/// slot goes to the next player moved into the first team. False when he was not in it.
	/// </summary>
	public static bool MoveToReserveTeamNewPlayer(int playerID, bool keepInLineup)
	{
		PlayerStatusInfo status = InternationalPlayer.GetStatus(playerID);
		if (status == null || !status.firstTeam)
		{
			return false;
		}
		status.firstTeam = false;
		freedLineupSlot = keepInLineup ? -1 : Array.IndexOf(ManagedLineup(), playerID);
		return true;
	}

	/// <summary>
	/// Puts a managed squad player in the first team, in the lineup slot the last player moved to
	/// the reserves left.
	/// </summary>
	public static void MoveToFirstTeamNewPlayer(int playerID)
	{
		PlayerStatusInfo status = InternationalPlayer.GetStatus(playerID);
		if (status == null)
		{
			return;
		}
		status.firstTeam = true;
		if (freedLineupSlot != -1)
		{
			ManagedLineup()[freedLineupSlot] = playerID;
			freedLineupSlot = -1;
		}
	}

	public static bool IsInjured(int playerID, DateTime theDate)
	{
		return InternationalPlayer.IsInjured(playerID, theDate);
	}

	public static bool IsSuspended(int playerID, int assocID, int competitionType, int competitionID)
	{
		return InternationalPlayer.IsSuspended(playerID, assocID, competitionType, competitionID);
	}

	/// <summary>
	/// Whether the player is banned from his side's next fixture.
	/// </summary>
	public static bool IsSuspended(int playerID, int assocID)
	{
		int competitionType = -1;
		int competitionID = -1;
		NextFixtureInfo next = InternationalGame.Instance.GetNextFixture(assocID);
		if (next != null)
		{
			competitionType = next.fixture.competitiontype;
			competitionID = next.fixture.competitionid;
		}
		return InternationalPlayer.IsSuspended(playerID, assocID, competitionType, competitionID);
	}

	public static void GetPlayerInfoString(int playerID, int clubID, GameObject playerClone)
	{
		InternationalPlayer.GetPlayerInfoString(playerID, clubID, playerClone);
	}

	/// <summary>
	/// The player's stats rows for the given sides, keyed 0, 1, 2... All stats of this port are
	/// international ones, so internationalOnly changes nothing.
	/// </summary>
	public static Dictionary<float, PlayerStats> GetCurrentSeasonStats(int playerID, int[] clubIDs, bool internationalOnly)
	{
		Dictionary<float, PlayerStats> stats = new Dictionary<float, PlayerStats>();
		foreach (int clubID in clubIDs)
		{
			foreach (PlayerStats row in InternationalPlayer.GetInternationalStats(playerID, clubID).Values)
			{
				stats.Add(stats.Count, row);
			}
		}
		return stats;
	}

	public static void ShowNotEnoughCreditsModal()
	{
		ModalController.Instance().ShowNotEnoughCreditsModalInt();
	}
	#endregion

	/// <summary>
	/// The seed of the game being played, which the derived profiles are drawn from.
	/// </summary>
	public static int GetGameSeed()
	{
		return InternationalGame.Instance != null ? InternationalGame.Instance.Seed : Game.instance.Seed;
	}

	static DateTime Today()
	{
		return InternationalGame.Instance != null ? InternationalGame.Instance.CurrentDate : Game.instance.CurrentDate;
	}

	static int[] ManagedLineup()
	{
		return InternationalGame.Instance.ManagedClub[InternationalGame.Instance.g_currUser].Lineup;
	}

	// Keepers peak latest, wide players earliest, and a higher potential keeps a player growing a
	// year longer. Each row spreads its weight over the three years either side of the peak.
	static Dictionary<int, int[][]> BuildPotentialAgeData()
	{
		Dictionary<int, int[][]> data = new Dictionary<int, int[][]>();
		int[] spread = new int[] { 1, 2, 4, 5, 4, 2, 1 };
		foreach (int description in descriptions)
		{
			int peak = 26;
			if (description == 1)
			{
				peak = 29;
			}
			else if (description < 20)
			{
				peak = 27;
			}
			else if (description == 23 || description == 25)
			{
				peak = 25;
			}
			int[][] brackets = new int[4][];
			for (int bracket = 0; bracket < 4; bracket++)
			{
				int centre = peak + (bracket >= 2 ? 1 : 0);
				brackets[bracket] = new int[41];
				for (int i = 0; i < spread.Length; i++)
				{
					brackets[bracket][centre - 3 + i] = spread[i];
				}
			}
			data.Add(description, brackets);
		}
		return data;
	}
}

using System;
using System.Collections.Generic;
using System.Linq;

/// <summary>
/// A national team of the international cup (g_InternationalTeamData, keyed by its country's ID):
/// name, kits, the stadium it plays its next match at, its home ground and its formation. The
/// static members answer what the tournament asks about a team: its squad, ratings, schedule,
/// stats, expectations, and the coach's and scout's reports for the managed team.
/// </summary>
public class InternationalClub
{
	public string Name;
	public string HomeColour1;
	public string HomeColour2;
	public string AwayColour1;
	public string AwayColour2;
	public short KitID;
	public short AwayKitID;
	// The stadium of the team's latest match (LoadFixtureToSE sets it), at first its home ground.
	public short StadiumDataID;
	public short HomeStadiumDataID;
	public short TeamFormation;

	// The competition's teams: the international game's copy once it holds them (a loaded game
	// brings its own), the database's before that.
	private static Dictionary<int, InternationalClub> Teams
	{
		get
		{
			InternationalGame game = InternationalGame.Instance;
			if (game != null && game.g_InternationalTeamData.Count > 0)
			{
				return game.g_InternationalTeamData;
			}
			return Game.instance.g_InternationalTeamData;
		}
	}

	public static string GetName(int clubID)
	{
		InternationalClub team;
		if (Teams.TryGetValue(clubID, out team))
		{
			return team.Name;
		}
		return CountryData.GetName(clubID);
	}

	/// <summary>
	/// The team's squad. A national squad does not change with the date, so theDate is not read.
	/// </summary>
	public static List<int> GetPlayers(int clubID, DateTime theDate = default(DateTime))
	{
		ClubPlayer squad;
		if (InternationalGame.Instance != null && InternationalGame.Instance.g_ClubPlayer.TryGetValue(clubID, out squad))
		{
			return squad.GetPlayersNonStatic();
		}
		return new List<int>();
	}

	public static int GetHomeStadiumDataID(int clubID)
	{
		InternationalClub team;
		return Teams.TryGetValue(clubID, out team) ? team.HomeStadiumDataID : 0;
	}

	/// <summary>
	/// A venue of the cup for a tournament match, drawn from the game's random sequence.
	/// </summary>
	public static int GetStadiumDataID()
	{
		List<int> venues = Game.instance.g_StadiumData.Where(kvp => kvp.Value.Venue).Select(kvp => kvp.Key).OrderBy(id => id).ToList();
		return venues[InternationalGame.Instance.Random.GetRand(venues.Count - 1)];
	}

	#region Ratings
	/// <summary>
	/// The mean data rating of the best count players, rounded; 0 for no players.
	/// </summary>
	public static int AverageRating(IEnumerable<int> players, int count)
	{
		List<int> ratings = players.Select(p => (int)PlayerData.GetRating(p)).OrderByDescending(r => r).Take(count).ToList();
		return ratings.Count == 0 ? 0 : (int)Math.Round(ratings.Average());
	}

	public static int GetAverageRating(int clubID)
	{
		return AverageRating(GetPlayers(clubID), int.MaxValue);
	}

	public static int GetTopFifteenTeamRating(int clubID)
	{
		return AverageRating(GetPlayers(clubID), 15);
	}

	/// <summary>
	/// The top fifteen rating of the country's whole player pool. The team select screen draws it,
	/// maybe before the squads are picked.
	/// </summary>
	public static int GetTeamStarRating(int clubID)
	{
		return AverageRating(Game.instance.g_PlayerData.Where(kvp => kvp.Value.CountryDataID == clubID).Select(kvp => kvp.Key), 15);
	}

	/// <summary>
	/// The crowd the home side draws: three quarters of the ground when the two sides' top fifteen
	/// ratings average 70 or less, rising to a full house at 90.
	/// </summary>
	public static int GetAttendance(int homeClubID, int awayClubID, int stadiumID)
	{
		double strength = (GetTopFifteenTeamRating(homeClubID) + GetTopFifteenTeamRating(awayClubID)) / 2.0;
		double pull = Math.Max(0.0, Math.Min(1.0, (strength - 70.0) / 20.0));
		return (int)(StadiumData.GetSize(stadiumID) * (0.75 + 0.25 * pull));
	}
	#endregion

	#region Squad status
	public static int GetCurrentInjuryCount(int clubID)
	{
		return GetPlayers(clubID).Count(p => InternationalPlayer.IsInjured(p, InternationalGame.Instance.CurrentDate));
	}

	public static int GetCurrentSuspensionCount(int clubID, int competitionType, int competitionID)
	{
		return GetPlayers(clubID).Count(p => InternationalPlayer.IsSuspended(p, clubID, competitionType, competitionID));
	}

	/// <summary>
	/// The managed team's players who are injured today.
	/// </summary>
	public static List<int> GetInjuredPlayers()
	{
		InternationalGame game = InternationalGame.Instance;
		return GetPlayers(game.ManagedClub[game.g_currUser].ClubID).Where(p => InternationalPlayer.IsInjured(p, game.CurrentDate)).ToList();
	}
	#endregion

	#region Schedule and stats
	/// <summary>
	/// The team's fixtures in date order, played or not.
	/// </summary>
	public static List<ClubScheduleInfo> GetSchedule(int clubID)
	{
		List<ClubScheduleInfo> schedule = new List<ClubScheduleInfo>();
		FixtureSetList sets = InternationalGame.Instance.Schedule.schedule;
		for (int i = 0, n = sets.Count(); i < n; i++)
		{
			foreach (Fixture fixture in sets[i].Fixtures)
			{
				if (fixture.clubid[0] != clubID && fixture.clubid[1] != clubID)
				{
					continue;
				}
				ClubScheduleInfo info = new ClubScheduleInfo();
				info.Fixture = fixture;
				info.Date = sets[i].Date;
				info.HomeClubID = fixture.clubid[0];
				info.AwayClubID = fixture.clubid[1];
				info.OpponentID = fixture.clubid[0] == clubID ? fixture.clubid[1] : fixture.clubid[0];
				info.HomeScore = fixture.score[0];
				info.AwayScore = fixture.score[1];
				info.Played = fixture.possession[0] != 0;
				info.CompetitionType = fixture.competitiontype;
				info.CompetitionID = fixture.competitionid;
				info.CountryID = fixture.countryid;
				schedule.Add(info);
			}
		}
		return schedule;
	}

	/// <summary>
	/// Each squad player's tournament stats (friendlies left out), by player ID, for the players
	/// who have appeared.
	/// </summary>
	public static Dictionary<int, PlayerStats> GetInternationalStats(int clubID)
	{
		Dictionary<int, PlayerStats> stats = new Dictionary<int, PlayerStats>();
		foreach (int playerID in GetPlayers(clubID))
		{
			Dictionary<float, PlayerStats> rows = InternationalPlayer.GetInternationalStats(playerID, clubID);
			if (rows.Count > 0)
			{
				stats.Add(playerID, rows[0]);
			}
		}
		return stats;
	}

	// The team's tournament games (friendlies left out), only those played if playedOnly.
	private static List<ClubScheduleInfo> GetTournamentGames(int clubID, bool playedOnly)
	{
		return GetSchedule(clubID).Where(s => s.CompetitionType != 5 && (s.Played || !playedOnly)).ToList();
	}

	private static int GoalsFor(ClubScheduleInfo game, int clubID)
	{
		return game.HomeClubID == clubID ? game.HomeScore : game.AwayScore;
	}

	private static int GoalsAgainst(ClubScheduleInfo game, int clubID)
	{
		return game.HomeClubID == clubID ? game.AwayScore : game.HomeScore;
	}

	/// <summary>
	/// The team's tournament games so far and still scheduled.
	/// </summary>
	public static int GetNumberOfGamesInt(int clubID)
	{
		return GetTournamentGames(clubID, false).Count;
	}

	public static int GetNumberOfGamesPlayedInt(int clubID)
	{
		return GetTournamentGames(clubID, true).Count;
	}

	/// <summary>
	/// Games won on the score; a tie settled on penalties is not counted as won.
	/// </summary>
	public static int GetNumberOfGamesWonInt(int clubID)
	{
		return GetTournamentGames(clubID, true).Count(g => GoalsFor(g, clubID) > GoalsAgainst(g, clubID));
	}

	public static int GetNumberOfGoalsScoredInt(int clubID)
	{
		return GetTournamentGames(clubID, true).Sum(g => GoalsFor(g, clubID));
	}

	public static int GetNumberOfGoalsConcededInt(int clubID)
	{
		return GetTournamentGames(clubID, true).Sum(g => GoalsAgainst(g, clubID));
	}

	public static int GetNumberOfCleanSheetsInt(int clubID)
	{
		return GetTournamentGames(clubID, true).Count(g => GoalsAgainst(g, clubID) == 0);
	}
	#endregion

	#region Expectations
	private static InterCupGroup GetGroup(int clubID)
	{
		return InternationalGame.Instance.Competition.groups.FirstOrDefault(g => g.clubid.Contains(clubID));
	}

	/// <summary>
	/// How far the team is expected to go, by its top fifteen rating among the teams of the
	/// groups: the best two to the final, the next two to the semi-finals, the next four to the
	/// quarter-finals, the next eight to the round of 16, the rest no further than the groups.
	/// </summary>
	public static string GetRoundExpectations(int clubID)
	{
		List<int> ranked = InternationalGame.Instance.Competition.groups.SelectMany(g => g.clubid).OrderByDescending(id => GetTopFifteenTeamRating(id)).ToList();
		int rank = ranked.IndexOf(clubID);
		if (rank < 0 || rank >= 16)
		{
			return Translation.GetText("competition-round-groups");
		}
		// Rounds as InternationalCup.CurrentRound counts them: 0 the round of 16, 1 the
		// quarter-finals, 2 the semi-finals, 4 the final.
		int round = rank < 2 ? 4 : (rank < 4 ? 2 : (rank < 8 ? 1 : 0));
		return Helpers.GetInternationalCupRoundText(round);
	}

	/// <summary>
	/// The names of the other teams of the team's group.
	/// </summary>
	public static string[] GetOtherClubsInGroup(int clubID)
	{
		InterCupGroup group = GetGroup(clubID);
		if (group == null)
		{
			return new string[0];
		}
		return group.clubid.Where(id => id != clubID).Select(id => GetName(id)).ToArray();
	}

	/// <summary>
	/// The group's difficulty for the team: hard when the other three average more than two
	/// points above its top fifteen rating, easy when more than two below, average otherwise.
	/// </summary>
	public static string GetGroupDifficulty(int clubID)
	{
		InterCupGroup group = GetGroup(clubID);
		double difference = 0;
		if (group != null)
		{
			difference = group.clubid.Where(id => id != clubID).Average(id => GetTopFifteenTeamRating(id)) - GetTopFifteenTeamRating(clubID);
		}
		if (difference > 2)
		{
			return Translation.GetText("group-difficulty-hard");
		}
		if (difference < -2)
		{
			return Translation.GetText("group-difficulty-easy");
		}
		return Translation.GetText("group-difficulty-average");
	}
	#endregion

	#region Reports
	/// <summary>
	/// The coach's weekly training report on one fit player of the managed squad, drawn from the
	/// game's random sequence: praise in even weeks, a warning in odd ones. It is about his match
	/// play, or about goals (scoring them when praised, letting them in when warned). True when a
	/// report was sent.
	/// </summary>
	public static bool CreateCoachTrainingReport(int week)
	{
		InternationalGame game = InternationalGame.Instance;
		List<int> fit = GetPlayers(game.ManagedClub[game.g_currUser].ClubID).Where(p => !InternationalPlayer.IsInjured(p, game.CurrentDate)).ToList();
		if (fit.Count == 0)
		{
			return false;
		}
		int playerID = fit[game.Random.GetRand(fit.Count - 1)];
		bool aboutGoals = game.Random.GetRand(1) == 1;
		InternationalMessageType type;
		if (week % 2 == 0)
		{
			type = aboutGoals && !PlayerData.IsGoalKeeper(playerID) ? InternationalMessageType.N_TRAINING_GOOD_PLAYER_GOAL : InternationalMessageType.N_TRAINING_GOOD_PLAYER_MATCH;
		}
		else
		{
			type = aboutGoals ? InternationalMessageType.N_TRAINING_BAD_PLAYER_CONCEDE : InternationalMessageType.N_TRAINING_BAD_PLAYER_MATCH;
		}
		return InternationalMessages.Add((int)type, playerID) != null;
	}

	/// <summary>
	/// The scout's report before the managed team's next match: the two teams, the kick-off date
	/// and time, the stadium, the competition and the formation the opponent plays.
	/// </summary>
	public static void CreateScoutOppositionReportMessage(Fixture fixture)
	{
		InternationalGame game = InternationalGame.Instance;
		int managedClubID = game.ManagedClub[game.g_currUser].ClubID;
		int opponentID = fixture.clubid[0] == managedClubID ? fixture.clubid[1] : fixture.clubid[0];
		InternationalClub opponent;
		short formation = Teams.TryGetValue(opponentID, out opponent) ? opponent.TeamFormation : (short)0;
		InternationalMessages.Add((int)InternationalMessageType.N_FINAL_SCOUT_REPORT, fixture.clubid[0], fixture.clubid[1], fixture.Time.ToString("dd/MM/yyyy"), fixture.Time.ToString("HH:mm"), fixture.stadiumid, fixture.competitiontype, formation);
	}
	#endregion
}

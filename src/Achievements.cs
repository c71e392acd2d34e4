using UnityEngine;

/// <summary>
/// Records the player's achievements in PlayerPrefs: "prefachievement_NAME" is 1 once unlocked, and
/// "prefachievementstat_NAME" keeps the best value reached of a counted one. The match code calls
/// the Check/Set methods when it has seen the feat; the thresholds some of them add are checked
/// here.
/// </summary>
public static class Achievements
{
	static void Unlock(string name)
	{
		string key = "prefachievement_" + name;
		if (PlayerPrefs.GetInt(key) == 0)
		{
			PlayerPrefs.SetInt(key, 1);
			Debug.Log("Achievement unlocked: " + name);
		}
	}

	static void Progress(string name, int value)
	{
		string key = "prefachievementstat_" + name;
		if (value > PlayerPrefs.GetInt(key))
		{
			PlayerPrefs.SetInt(key, value);
		}
	}

	/// <summary>A goal in the first five minutes, or a late winner.</summary>
	public static void CheckSignificantGoal(int minute)
	{
		Unlock(minute < 6 ? "EARLY_GOAL" : "LATE_WINNER");
	}

	public static void CheckComeBackKingAchievement()
	{
		Unlock("COMEBACK_KING");
	}

	public static void CheckManManagerAchievement(int substitutions)
	{
		Unlock("MAN_MANAGER");
	}

	public static void CheckPerfectKeepingAchievement()
	{
		Unlock("PERFECT_KEEPING");
	}

	public static void CheckFairPlayAchievement()
	{
		Unlock("FAIR_PLAY");
	}

	public static void checkTotalShotsAchievement(int shots)
	{
		Unlock("TOTAL_SHOTS");
	}

	public static void checkTotalShotsOnTargetAchievement(int shotsOnTarget)
	{
		Unlock("SHOTS_ON_TARGET");
	}

	public static void SetGameDominatedAchievement(int goals)
	{
		Unlock("GAME_DOMINATED");
	}

	/// <summary>tally is the clean sheets in a row; kept is whether this match was one.</summary>
	public static void SetCleanSheetAchievement(int tally, int clubID, bool kept)
	{
		if (kept)
		{
			Unlock("MATCH_CLEAN_SHEET");
			Progress(AchievementType.MATCH_CLEAN_SHEET_2.ToString(), tally);
		}
	}

	public static void SetSteamProgressStatistic(int value, AchievementType type)
	{
		Progress(type.ToString(), value);
	}

	public static void SetPenaltyShootoutwinAchievement()
	{
		Unlock("PENALTY_SHOOTOUT_WIN");
	}

	/// <summary>Two thirds of the ball or more.</summary>
	public static void SetPossesionAchievement(int possession)
	{
		if (possession >= 67)
		{
			Unlock("POSSESSION");
		}
	}

	public static void SetLotsOfCornersAcievement(int corners)
	{
		Unlock("LOTS_OF_CORNERS");
	}

	public static void SetScoredPenalty()
	{
		Unlock("SCORED_PENALTY");
	}

	/// <summary>A draw of 3-3 or more.</summary>
	public static void SetBigDrawAchievement(int goalsEach)
	{
		if (goalsEach >= 3)
		{
			Unlock("BIG_DRAW");
		}
	}

	/// <summary>A win by four goals or more.</summary>
	public static void SetBigWinAchievement(int goalDifference)
	{
		if (goalDifference >= 4)
		{
			Unlock("BIG_WIN");
		}
	}

	public static void SetDifferentScorers(int scorers)
	{
		Unlock("DIFFERENT_SCORERS");
	}

	public static void SetHatTrickScored(int goals)
	{
		Unlock("HAT_TRICK");
	}

	public static void SetLotsOfAssists(int assists)
	{
		Unlock("LOTS_OF_ASSISTS");
	}

	public static void WonGoldenBall()
	{
		Unlock("GOLDEN_BALL");
	}

	public static void WonBestYoungPlayerAward()
	{
		Unlock("BEST_YOUNG_PLAYER");
	}

	public static void WonGoldenBootAward()
	{
		Unlock("GOLDEN_BOOT");
	}

	public static void WonGoldenGlove()
	{
		Unlock("GOLDEN_GLOVE");
	}

	public static void WonTeamOfTheTournament()
	{
		Unlock("TEAM_OF_THE_TOURNAMENT");
	}

	public static void CheckWinCup_Int()
	{
		Unlock("WORLD_CUP_WINNER");
	}
}

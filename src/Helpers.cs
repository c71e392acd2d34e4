using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text;
using UnityEngine;

/// <summary>
/// Shared helpers: text for values, positions, rounds and competitions, image addresses, colours,
/// the toasts, table sorting and a few random draws.
/// </summary>
public class Helpers
{
	public enum LinkTextType
	{
		Web
	}

	// Where the images of players, club crests and league badges are fetched from.
	private const string PLAYER_IMAGE_URL = "https://cdn.media-host.example/images/player/";
	private const string CLUB_IMAGE_URL = "https://images.example/images/logos/clubs/";
	private const string LEAGUE_IMAGE_URL = "https://images.example/images/logos/leagues/";

	// Position names by bit (see Constants.PROPLAYER_*), goalkeeper first.
	private static readonly string[] positionNames =
	{
		"GK", "DL", "DC", "DR", "DML", "DMC", "DMR", "ML", "MC", "MR", "AML", "AMC", "AMR", "FL", "FC", "FR"
	};

	/// <summary>
	/// The random generator of the mode being played, so draws follow the seed that mode set.
	/// </summary>
	internal static RNG GetRandom()
	{
		if (Game.isInternational && InternationalGame.Instance != null)
		{
			return InternationalGame.Instance.Random;
		}
		return Game.instance.Random;
	}

	/// <summary>
	/// Reads "RRGGBB" or "RRGGBBAA" (an optional leading # and surrounding spaces are ignored).
	/// </summary>
	public static Color HexToColour(string hex)
	{
		hex = hex.Trim().TrimStart('#');
		byte r = byte.Parse(hex.Substring(0, 2), NumberStyles.HexNumber);
		byte g = byte.Parse(hex.Substring(2, 2), NumberStyles.HexNumber);
		byte b = byte.Parse(hex.Substring(4, 2), NumberStyles.HexNumber);
		byte a = hex.Length >= 8 ? byte.Parse(hex.Substring(6, 2), NumberStyles.HexNumber) : (byte)255;
		return new Color(r / 255f, g / 255f, b / 255f, a / 255f);
	}

	public static void ShowToast(string message)
	{
		UI.GetInstance().getToast().ShowToast(message);
	}

	public static void ShowSaveToast()
	{
		UI.GetInstance().getSaveToast().ShowToast(Translation.GetText("saving"));
	}

	public static void ShowSaveToastDone()
	{
		UI.GetInstance().getSaveToast().ShowToast(Translation.GetText("save-complete"));
	}

	public static void ShowSaveToastFailed()
	{
		UI.GetInstance().getSaveToast().ShowToast(Translation.GetText("save-failed"));
	}

	public static void ShowSaveOutOfMemory()
	{
		UI.GetInstance().getSaveToast().ShowToast(Translation.GetText("save-out-of-memory"));
	}

	/// <summary>Marks a path that still works the simpler way it was ported; only logged.</summary>
	public static void NotFullyPorted(string note = "")
	{
		Debug.Log("Not fully ported: " + note);
	}

	public static string TemplateReplace(string template, Dictionary<string, string> values)
	{
		return Translation.TemplateReplace(template, values);
	}

	/// <summary>Group index 0 is group A.</summary>
	public static char GetCupGroupLetter(int groupIndex)
	{
		return (char)('A' + groupIndex);
	}

	/// <summary>
	/// Competition type 6 is the international cup and 5 a friendly; the club competitions are
	/// named from their league, continental competition or cup.
	/// </summary>
	public static string getCompetitionName(int competitionType)
	{
		return getCompetitionName(competitionType, 0, 0);
	}

	public static string getCompetitionName(int competitionType, int competitionID, int countryID)
	{
		if (competitionType == 6)
		{
			return Translation.GetText("world-cup-name");
		}
		if (competitionType == 5)
		{
			return Translation.GetText("friendly");
		}
		if (competitionType == Competition.COMPETITON_LEAGUE)
		{
			return LeagueData.GetName(competitionID);
		}
		if (competitionType == 4)
		{
			return ContinentalComp.GetName(competitionID);
		}
		return Translation.GetText("cup");
	}

	/// <summary>
	/// Knockout round of the international cup from InternationalCup.CurrentRound: 0 the last 16,
	/// 1 the quarter-finals, 2 the semi-finals, then the final (3 once the play-off is drawn, 4 once
	/// it is played).
	/// </summary>
	public static string GetInternationalCupRoundText(int round)
	{
		switch (round)
		{
			case 0:
				return Translation.GetText("round-of-16");
			case 1:
				return Translation.GetText("quarter-final");
			case 2:
				return Translation.GetText("semi-final");
			default:
				return Translation.GetText("final");
		}
	}

	/// <summary>
	/// A penalty shootout result for a roll of 0 to 99, the winner's score first when firstWins is
	/// set. The common results (5-4, 4-3, 5-3...) take most rolls, sudden death the rest.
	/// </summary>
	public static int[] GetPenScore(int roll, bool firstWins)
	{
		int[][] results =
		{
			new int[] { 15, 5, 4 }, new int[] { 30, 4, 3 }, new int[] { 42, 5, 3 }, new int[] { 54, 3, 2 },
			new int[] { 64, 4, 2 }, new int[] { 72, 3, 1 }, new int[] { 78, 4, 1 }, new int[] { 83, 3, 0 },
			new int[] { 91, 6, 5 }, new int[] { 96, 7, 6 }, new int[] { 100, 8, 7 }
		};
		int[] result = results.First(r => roll < r[0]);
		return firstWins ? new int[] { result[1], result[2] } : new int[] { result[2], result[1] };
	}

	/// <summary>Picks an index, each as likely as its weight: { 1, 3 } gives 1 three times in four.</summary>
	public static int WeightedRand(int[] weights)
	{
		int roll = GetRandom().GetRand(0, weights.Sum() - 1);
		for (int i = 0; i < weights.Length; i++)
		{
			if (roll < weights[i])
			{
				return i;
			}
			roll -= weights[i];
		}
		return weights.Length - 1;
	}

	public static DateTime TruncateDate(DateTime date)
	{
		return date.Date;
	}

	/// <summary>
	/// Orders the group table: points (3 a win, 1 a draw), then goal difference, then goals scored,
	/// then the draw order. clubix gets the slots in that order.
	/// </summary>
	public static void SortLeagueTables(CupGroup group)
	{
		group.clubix = Enumerable.Range(0, group.numclubs)
			.OrderByDescending(c => group.gameswon[c] * 3 + group.gamesdrawn[c])
			.ThenByDescending(c => group.goalsfor[c] - group.goalsagainst[c])
			.ThenByDescending(c => group.goalsfor[c])
			.ThenBy(c => c)
			.ToList();
	}

	/// <summary>
	/// Rebuilds every league table of the club season from its played league fixtures and puts
	/// each table in order.
	/// </summary>
	public static void calculateTableEntries()
	{
		foreach (League league in Game.instance.g_season.Leagues)
		{
			int n = league.NumClubs;
			league.GamesPld = new short[n];
			league.GamesWon = new short[n];
			league.GamesDrawn = new short[n];
			league.GoalsFor = new short[n];
			league.GoalsAgainst = new short[n];
			league.Form = Enumerable.Repeat(string.Empty, n).ToArray();
			foreach (FixtureSet set in Game.instance.g_season.Schedule.schedule)
			{
				foreach (Fixture fixture in set.Fixtures)
				{
					if (fixture.competitiontype != Competition.COMPETITON_LEAGUE || fixture.competitionid != league.LeagueDataID || fixture.possession[0] == 0)
					{
						continue;
					}
					for (int side = 0; side < 2; side++)
					{
						int slot = Array.IndexOf(league.ClubID, (short)fixture.clubid[side]);
						if (slot < 0)
						{
							continue;
						}
						int scored = fixture.score[side];
						int conceded = fixture.score[1 - side];
						league.GamesPld[slot]++;
						league.GoalsFor[slot] += (short)scored;
						league.GoalsAgainst[slot] += (short)conceded;
						if (scored > conceded)
						{
							league.GamesWon[slot]++;
							league.Form[slot] += Translation.GetText("w");
						}
						else if (scored == conceded)
						{
							league.GamesDrawn[slot]++;
							league.Form[slot] += Translation.GetText("d");
						}
						else
						{
							league.Form[slot] += Translation.GetText("l");
						}
					}
				}
			}
			league.ClubIX = Enumerable.Range(0, n)
				.OrderByDescending(c => league.GamesWon[c] * 3 + league.GamesDrawn[c])
				.ThenByDescending(c => league.GoalsFor[c] - league.GoalsAgainst[c])
				.ThenByDescending(c => league.GoalsFor[c])
				.ThenBy(c => c)
				.Select(c => (short)c)
				.ToArray();
		}
	}

	/// <summary>The current season's table of that league, or null.</summary>
	public static League GetLeagueFromSeason(int leagueDataID)
	{
		return Game.instance.g_season.Leagues.Find(league => league.LeagueDataID == leagueDataID);
	}

	public static string GetPlayerImageUrl(string fileName)
	{
		return PLAYER_IMAGE_URL + fileName;
	}

	public static string GetClubImageUrl(string fileName)
	{
		return CLUB_IMAGE_URL + fileName;
	}

	public static string GetLeagueImageUrl(string fileName)
	{
		return LEAGUE_IMAGE_URL + fileName;
	}

	/// <summary>
	/// A money value, shortened when asked: 1250000 gives "£1.25M" short and "£1,250,000" long.
	/// </summary>
	public static string GetValueText(double value, bool currency)
	{
		string sign = value < 0 ? "-" : string.Empty;
		double amount = Math.Abs(value);
		string text;
		if (amount >= 1000000)
		{
			text = (amount / 1000000).ToString("0.##", CultureInfo.InvariantCulture) + "M";
		}
		else if (amount >= 1000)
		{
			text = (amount / 1000).ToString("0.#", CultureInfo.InvariantCulture) + "K";
		}
		else
		{
			text = amount.ToString("0", CultureInfo.InvariantCulture);
		}
		return sign + (currency ? "£" : string.Empty) + text;
	}

	public static string GetLongValueText(double value, bool currency)
	{
		string sign = value < 0 ? "-" : string.Empty;
		return sign + (currency ? "£" : string.Empty) + Math.Abs(value).ToString("#,##0", CultureInfo.InvariantCulture);
	}

	/// <summary>The short name of a position; for a mask of several, the first position in it.</summary>
	public static string GetPlayerPositionString(int position)
	{
		for (int bit = 0; bit < positionNames.Length; bit++)
		{
			if ((position & (1 << bit)) != 0)
			{
				return Translation.GetText("string-pos-" + positionNames[bit]);
			}
		}
		return string.Empty;
	}

	public static string GetPlayerDescriptionString(int description)
	{
		return Translation.GetText("player-role-" + description);
	}

	/// <summary>PlayerData foot: 0 right, 1 left, 2 either.</summary>
	public static string GetPreferredFootString(int foot)
	{
		switch (foot)
		{
			case 1:
				return Translation.GetText("foot-left");
			case 2:
				return Translation.GetText("foot-both");
			default:
				return Translation.GetText("foot-right");
		}
	}

	/// <summary>1 gives "1st", 22 "22nd"; the long form is the word ("third").</summary>
	public static string GetOrdinalString(int number, bool shortForm)
	{
		if (!shortForm)
		{
			return Translation.GetText("ordinal-name-" + number);
		}
		string suffix = "th";
		if (number % 100 < 11 || number % 100 > 13)
		{
			switch (number % 10)
			{
				case 1:
					suffix = "st";
					break;
				case 2:
					suffix = "nd";
					break;
				case 3:
					suffix = "rd";
					break;
			}
		}
		return number + suffix;
	}

	public static string GetLongDayName(DayOfWeek day)
	{
		return Translation.GetText("day-" + day.ToString().ToLowerInvariant());
	}

	/// <summary>Text shown as a link (coloured); the address is where a click leads.</summary>
	public static string GetLinkText(string text, LinkTextType type, string url)
	{
		return "<color=#28599AFF>" + text + "</color>";
	}

	/// <summary>"120 / 250": the manager's points against what the current level needs.</summary>
	public static string GetManagerLevelProgressText(int points, int level)
	{
		return points + " / " + Constants.CONST_MANAGER_LEVEL_POINTS[level];
	}

	/// <summary>
	/// Cash given on reaching a manager level: a million a level, scaled by the league's reputation
	/// (1 to 20, 10 being average).
	/// </summary>
	public static long GetManagerLevelCashReward(int level, double leagueReputation)
	{
		return (long)(1000000L * level * leagueReputation / 10);
	}

	/// <summary>Strips accents: "Müller" gives "Muller".</summary>
	public static string RemoveDiacritics(string text)
	{
		string decomposed = text.Normalize(NormalizationForm.FormD);
		StringBuilder builder = new StringBuilder();
		foreach (char c in decomposed)
		{
			if (CharUnicodeInfo.GetUnicodeCategory(c) != UnicodeCategory.NonSpacingMark)
			{
				builder.Append(c);
			}
		}
		return builder.ToString().Normalize(NormalizationForm.FormC);
	}
}

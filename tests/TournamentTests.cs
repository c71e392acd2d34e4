using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;

public class TournamentTests
{
	const string Results = "GameCanvas/MatchdayResultsFixtureScreen/OverviewContainer/Container/Contents/ScrollView/FixturePanel/";
	const string Schedule = "GameCanvas/ScheduleScreen/Schedule/ScheduleContainer/ScrollView/SchedulePanel/";
	const string Report = "GameCanvas/MatchReportScreen/";

	static string[] Lines(string output)
	{
		return output.Split('\n');
	}

	static string Value(IEnumerable<string> lines, string path)
	{
		string line = lines.FirstOrDefault(l => l.StartsWith(path + ": "));
		return line == null ? null : line.Substring(path.Length + 2);
	}

	[Fact]
	public void AMatchIsPlayedOnceAndItsScoreIsOnTheMatchdayResults()
	{
		using (LiveRun run = LiveRun.NewGame())
		{
			// The two friendlies and the first group match, each watched live on its own day.
			List<string> dates = new List<string>();
			string results = string.Empty;
			for (int match = 0; match < 3 && !dates.Contains("Fri 15 Jun 2018"); match++)
			{
				string[] report = Lines(run.NextReport());
				dates.Add(Value(report, Report + "MatchStats/Competition/Date"));
				string home = Value(report, Report + "TopPanel/HomeTeam/teamname");
				string away = Value(report, Report + "TopPanel/AwayTeam/teamname");
				Assert.Contains("England", new[] { home, away });
				// The next step is the day's results, with this match and its score.
				results = run.Type("click " + Report + "Continue/ContinueBtn\nshow OverlayCanvas/TopBar/PageName\nshow GameCanvas/MatchdayResultsFixtureScreen");
				Assert.Contains("PageName: Results & Fixtures", results);
				string row = Regex.Match(results, "/(Fixture \\d+)/HomeName: " + Regex.Escape(home) + "\n[^\n]*/AwayName: " + Regex.Escape(away)).Groups[1].Value;
				Assert.NotEqual("", row);
				string prefix = Lines(results).First(l => l.Contains("/" + row + "/HomeName")).Split(new[] { row }, StringSplitOptions.None)[0] + row;
				Assert.Equal(Value(report, Report + "TopPanel/ScorePanel/hometeamscore"), Value(Lines(results), prefix + "/Score/HomeScore"));
				Assert.Equal(Value(report, Report + "TopPanel/ScorePanel/awayteamscore"), Value(Lines(results), prefix + "/Score/AwayScore"));
			}
			Assert.Equal("Fri 15 Jun 2018", dates.Last());
			Assert.Equal(dates.Count, dates.Distinct().Count());
			// The group match counts once in the group table shown with the results.
			int england = Enumerable.Range(1, 4).First(r => Value(Lines(results), Results + "GroupHelper/Row" + r + "/TeamName") == "England");
			Assert.Equal("1", Value(Lines(results), Results + "GroupHelper/Row" + england + "/Played"));
			Assert.DoesNotContain("Exception", run.Finish());
		}
	}

	[Fact]
	public void TheReportOfTheSecondMatchShowsItsOwnEventsOnly()
	{
		// The report screen is used again for each match; the second match's report must show what
		// the same report opened afresh from the schedule shows.
		string profile = "OverlayCanvas/ModalPanel(Clone)/PlayerProfileModal_Desktop_Int(Clone)/TopPanel";
		string modal = "OverlayCanvas/ModalPanel(Clone)/MatchReportModal_Desktop_Int(Clone)/";
		using (LiveRun run = LiveRun.NewGame())
		{
			run.NextReport();
			run.Type("click " + Report + "Continue/ContinueBtn");
			run.NextReport();
			string[] report = Lines(run.Type("show " + Report + "MatchStats"));
			string shown = run.Type("click " + Report + "MatchStats/Manofthematch/Playernamemotm\nclick " + Report + "MatchStats/goalkeepermanofthematch/Playernamemotm\nshow " + profile);
			run.Type("click " + profile + "/CloseBtn\nclick " + Report + "Continue/ContinueBtn\nclick OverlayCanvas/SideBar/Menu/Panel/Schedule");
			string[] fresh = Lines(run.Type("click \"" + Schedule + "Fixture1/Match Report\"\nshow OverlayCanvas/ModalPanel(Clone)")).Where(l => l.StartsWith(modal)).Select(l => Report + l.Substring(modal.Length)).ToArray();

			Func<string[], string[]> timeline = lines => lines.Where(l => l.Contains("/HelperIncedent(Clone)/")).OrderBy(l => l).ToArray();
			Assert.NotEmpty(timeline(fresh));
			Assert.Equal(timeline(fresh), timeline(report));
			foreach (string fact in new[] { "MatchStats/Competition/Date", "MatchStats/MatchFactscontents/Possession/HomeText", "MatchStats/MatchFactscontents/shots/AwayText" })
			{
				Assert.NotNull(Value(report, Report + fact));
				Assert.Equal(Value(fresh, Report + fact), Value(report, Report + fact));
			}
			// Its man of the match opens his own profile.
			string name = Value(report, Report + "MatchStats/Manofthematch/Playernamemotm") ?? Value(report, Report + "MatchStats/goalkeepermanofthematch/Playernamemotm");
			Assert.Equal(name, Value(Lines(shown), profile));
			Assert.DoesNotContain("Exception", run.Finish());
		}
	}

	// The ties of a knockout round on the competition screen, in order (e.g. "Last16Left/Match0",
	// "Final/Final").
	static string[] Ties(string knockouts, string round)
	{
		return Regex.Matches(knockouts, "Knockout/Panel/(" + round + @"[^/]*(/Match\d)?)/Title/Text: ").Select(m => m.Groups[1].Value).ToArray();
	}

	static string[] Sides(string[] lines, string tie)
	{
		return new[] { 1, 2 }.Select(side => Value(lines, "GameCanvas/CompetitionScreen/Knockout/Panel/" + tie + "/Team" + side + "/Text")).OrderBy(code => code).ToArray();
	}

	// The side that went through: more goals, else more penalties.
	static string Through(string[] lines, string tie)
	{
		Func<int, string, int> number = (side, what) => int.Parse(Value(lines, "GameCanvas/CompetitionScreen/Knockout/Panel/" + tie + "/Team" + side + "/" + what + "/Text") ?? "0");
		int lead = number(1, "ScoreImage") - number(2, "ScoreImage");
		lead = lead != 0 ? lead : number(1, "PenScoreImage") - number(2, "PenScoreImage");
		Assert.NotEqual(0, lead);
		return Value(lines, "GameCanvas/CompetitionScreen/Knockout/Panel/" + tie + "/Team" + (lead > 0 ? 1 : 2) + "/Text");
	}

	[Fact]
	public void AWholeTournamentGoesFromItsGroupsThroughTheKnockoutsToTheFinal()
	{
		WholeTournament played = WholeTournament.Played.Value;

		// Eight groups of four, each side with its three matches: points for wins and draws, goal
		// differences adding up to nothing in a group, each table in order of points.
		List<Dictionary<string, int>> rows = new List<Dictionary<string, int>>();
		foreach (Match field in Regex.Matches(played.Tables, @"GroupHelper\(Clone\)/Row\d/(Pos|Played|Won|Drawn|Lost|GoalDiff|Points): (.+)"))
		{
			if (field.Groups[1].Value == "Pos")
			{
				rows.Add(new Dictionary<string, int>());
			}
			rows.Last()[field.Groups[1].Value] = int.Parse(field.Groups[2].Value);
		}
		Assert.Equal(32, rows.Count);
		foreach (Dictionary<string, int> row in rows)
		{
			Assert.Equal(3, row["Played"]);
			Assert.Equal(3, row["Won"] + row["Drawn"] + row["Lost"]);
			Assert.Equal(3 * row["Won"] + row["Drawn"], row["Points"]);
		}
		for (int group = 0; group < 8; group++)
		{
			List<Dictionary<string, int>> table = rows.Skip(4 * group).Take(4).ToList();
			Assert.Equal(0, table.Sum(row => row["GoalDiff"]));
			Assert.Equal(table.Select(row => row["Points"]).OrderByDescending(p => p), table.Select(row => row["Points"]));
		}

		// The knockouts up to the final's day: sixteen sides; the sides that went through each pair
		// of ties, on goals or on penalties, meet in the next round; the semi-finals' losers meet
		// for third place.
		string[] lines = Lines(played.Knockouts);
		string[][] rounds = new[] { "Last16", "QtrFinal", "Semi", "Final/Final" }.Select(round => Ties(played.Knockouts, round)).ToArray();
		Assert.Equal(new[] { 8, 4, 2, 1 }, rounds.Select(round => round.Length));
		Assert.Equal(16, rounds[0].SelectMany(tie => Sides(lines, tie)).Distinct().Count());
		for (int round = 1; round < 4; round++)
		{
			for (int tie = 0; tie < rounds[round].Length; tie++)
			{
				Assert.Equal(new[] { Through(lines, rounds[round - 1][2 * tie]), Through(lines, rounds[round - 1][2 * tie + 1]) }.OrderBy(code => code), Sides(lines, rounds[round][tie]));
			}
		}
		Assert.Equal(rounds[2].SelectMany(tie => Sides(lines, tie)).Except(Sides(lines, rounds[3][0])).OrderBy(code => code), Sides(lines, "Final/3-4PLAYOFF"));
		Through(lines, "Final/3-4PLAYOFF");
		Assert.DoesNotContain("Exception", played.Log);
	}

	[Fact]
	public void TheScheduleListsTheTeamsMatchesAndThenTheScoreOfTheFirst()
	{
		string show = "click OverlayCanvas/SideBar/Menu/Panel/Schedule\nshow GameCanvas/ScheduleScreen";
		using (LiveRun run = LiveRun.NewGame())
		{
			string[] before = Lines(run.Type(show));
			run.NextReport();
			string[] after = Lines(run.Type("click " + Report + "Continue/ContinueBtn\n" + show));

			// The two friendlies, then the three group matches, in date order.
			string[] competitions = Enumerable.Range(0, 6).Select(f => Value(before, Schedule + "Fixture" + f + "/CompName")).TakeWhile(c => c != null).ToArray();
			string[] days = Enumerable.Range(0, competitions.Length).Select(f => Value(before, Schedule + "Fixture" + f + "/Date")).ToArray();
			Assert.Equal(new[] { "International Cup", "International Cup", "International Cup" }, competitions.SkipWhile(c => c == "Friendly"));
			Assert.Equal(5, competitions.Length);
			Assert.Equal(new[] { "Fri 15 Jun", "Wed 20 Jun", "Mon 25 Jun" }, days.Skip(competitions.Length - 3));
			Assert.Equal(new[] { "Wed 06 Jun", "Sat 09 Jun" }, days.Take(2));
			Assert.DoesNotContain(before, l => l.Contains("/Score/"));
			Assert.NotNull(Value(before, Schedule + "Fixture0/KickOff/Value"));
			// After the first friendly its row gives the score and the report; the next still the kick-off.
			Assert.NotNull(Value(after, Schedule + "Fixture0/Score/HomeScore"));
			Assert.Equal("Match Report", Value(after, Schedule + "Fixture0/Match Report/Image"));
			Assert.Null(Value(after, Schedule + "Fixture1/Score/HomeScore"));
			Assert.NotNull(Value(after, Schedule + "Fixture1/KickOff/Value"));
			Assert.DoesNotContain("Exception", run.Finish());
		}
	}

	// The rules under the screens, on the game's own objects.

	static Fixture Played(int home, int away, int homeScore, int awayScore, int homePens = 0, int awayPens = 0)
	{
		Fixture fixture = new Fixture { competitiontype = (int)Competition.CompetitionType.CT_INTERNATIONAL };
		fixture.clubid[0] = home;
		fixture.clubid[1] = away;
		Result(fixture, homeScore, awayScore, homePens, awayPens);
		return fixture;
	}

	static void Result(Fixture fixture, int homeScore, int awayScore, int homePens = 0, int awayPens = 0)
	{
		fixture.score[0] = homeScore;
		fixture.score[1] = awayScore;
		fixture.pen[0] = homePens;
		fixture.pen[1] = awayPens;
		fixture.possession[0] = 50;
		fixture.possession[1] = 50;
	}

	static Turn Turn(params Fixture[] fixtures)
	{
		return new Turn { Fixture = fixtures.ToList() };
	}

	// A game with the database loaded and England managed, run by the test's own calls.
	internal static void WithGame(Action<InternationalGame> test)
	{
		Game previousGame = Game.instance;
		InternationalGame previousInternational = InternationalGame.Instance;
		bool previousMode = Game.isInternational;
		try
		{
			Game.instance = null;
			InternationalGame.Instance = null;
			Game.isInternational = true;
			new GameObject("GameContainer").AddComponent<Game>();
			InternationalGame game = new GameObject("InternationalGame").AddComponent<InternationalGame>();
			game.g_PlayerData = Game.instance.g_PlayerData;
			game.g_InternationalTeamData = Game.instance.g_InternationalTeamData;
			game.g_injuredPlayers = new InjuredPlayers();
			game.ManagedClub = new[] { new ManagedClubInter { ClubID = 64 } };
			game.CurrentDate = new DateTime(2018, 6, 14, 18, 0, 0);
			test(game);
		}
		finally
		{
			Game.instance = previousGame;
			InternationalGame.Instance = previousInternational;
			Game.isInternational = previousMode;
		}
	}

	[Fact]
	public void GroupTablesGoByPointsThenGoalDifferenceThenGoalsScored()
	{
		InternationalComp comp = new InternationalComp();
		InterCupGroup group = new InterCupGroup("Group A", new List<int> { 10, 20, 30, 40 });
		group.turn = new List<Turn>
		{
			Turn(Played(10, 20, 1, 0), Played(30, 40, 3, 2)),
			Turn(Played(10, 30, 0, 0), Played(20, 40, 2, 2)),
			Turn(Played(40, 10, 1, 0), new Fixture { clubid = new[] { 20, 30 } })
		};
		group.numturns = 3;
		comp.groups = new List<InterCupGroup> { group };

		comp.UpdateGroupLeagueTables();

		// 30 has 4 points and +1; 40 and 10 have 4 points and 0, 40 with more goals; 20 has 1.
		Assert.Equal(new[] { 30, 40, 10, 20 }, group.clubix.Select(c => group.clubid[c]));
		Assert.Equal(new[] { 3, 2, 2, 3 }, group.gamespld);
		Assert.Equal(new[] { "WDL", "LD", "WD", "LDW" }, group.form);
		Assert.False(comp.GroupGamesFinished(0));
	}

	[Fact]
	public void TheDrawPairsGroupWinnersWithRunnersUpAndWinnersOnPenaltiesGoThroughToTheFinal()
	{
		WithGame(game =>
		{
			InternationalComp comp = game.Competition;
			// In each group the first club beats the second 2-0 and the third the fourth 1-0: the
			// first wins the group and the third is runner-up.
			foreach (InterCupGroup group in comp.groups)
			{
				group.turn = new List<Turn> { Turn(Played(group.clubid[0], group.clubid[1], 2, 0), Played(group.clubid[2], group.clubid[3], 1, 0)) };
				group.numturns = 1;
			}
			Func<int, int> winner = g => comp.groups[g].clubid[0];
			Func<int, int> runnerUp = g => comp.groups[g].clubid[2];

			comp.DrawCupFromGroups();

			// Groups in pairs (A-B, C-D, E-F, G-H), each winner against the other's runner-up.
			Assert.Equal(InternationalCompStatus.CupStage, comp.Status);
			int[][] last16 = { new[] { 2, 3 }, new[] { 0, 1 }, new[] { 1, 0 }, new[] { 3, 2 }, new[] { 4, 5 }, new[] { 6, 7 }, new[] { 5, 4 }, new[] { 7, 6 } };
			List<Fixture> round = comp.cup.Turn[0].Fixture;
			Assert.Equal(last16.Select(p => new[] { winner(p[0]), runnerUp(p[1]) }), round.Select(f => f.clubid));
			Assert.Equal(new DateTime(2018, 6, 30, 16, 0, 0), round[0].Time);
			Assert.Same(round[7], InternationalGame.ClubHasUnplayedMatchOnDate(round[7].clubid[0], round[7].Time));
			// England (64) finished third in its group.
			Assert.Equal(InternationalGame.CompResult.GroupStage, game.GameResult);

			// Last 16: the first tie is drawn and the away side wins on penalties, the others are
			// won at home. The round is complete only after its last match.
			int[] through = round.Select(f => f.clubid[0]).ToArray();
			through[0] = round[0].clubid[1];
			for (int i = 0; i < 8; i++)
			{
				Assert.NotEqual(InternationalCompStatus.AwaitingCupDraw, comp.Status);
				Result(round[i], i == 0 ? 1 : 2, 1, i == 0 ? 3 : 0, i == 0 ? 4 : 0);
				comp.PostFixture(round[i], round[i].Time);
			}
			Assert.Equal(InternationalCompStatus.AwaitingCupDraw, comp.Status);
			Assert.Equal(through.OrderBy(c => c), comp.cup.InCup.OrderBy(c => c));

			comp.DrawNextRound(comp.CurrentCupTurnID);

			// Quarter-finals: the winners of ties 1 and 0, 2 and 3, 4 and 5, 6 and 7.
			List<Fixture> quarters = comp.cup.Turn[1].Fixture;
			Assert.Equal(new[] { new[] { through[1], through[0] }, new[] { through[2], through[3] }, new[] { through[4], through[5] }, new[] { through[6], through[7] } }, quarters.Select(f => f.clubid));
			Assert.Equal(1, comp.cup.CurrentRound);
			Assert.Equal(InternationalGame.CompResult.GroupStage, game.GameResult);
			// The second quarter-final goes to penalties, won by the home side.
			for (int i = 0; i < 4; i++)
			{
				Result(quarters[i], i == 1 ? 0 : 3, i == 1 ? 0 : 2, i == 1 ? 5 : 0, i == 1 ? 3 : 0);
				comp.PostFixture(quarters[i], quarters[i].Time);
			}
			comp.DrawNextRound(comp.CurrentCupTurnID);

			// Semi-finals: the winners of quarter-finals 0 and 1, then 3 and 2.
			List<Fixture> semis = comp.cup.Turn[2].Fixture;
			Assert.Equal(new[] { new[] { through[1], through[2] }, new[] { through[6], through[4] } }, semis.Select(f => f.clubid));
			Result(semis[0], 1, 0);
			comp.PostFixture(semis[0], semis[0].Time);
			Result(semis[1], 1, 1, 2, 4);
			comp.PostFixture(semis[1], semis[1].Time);
			comp.DrawNextRound(comp.CurrentCupTurnID);

			// The losers meet for third place, then the winners in the final.
			Fixture playOff = comp.cup.Turn[3].Fixture[0];
			Fixture final = comp.cup.Turn[4].Fixture[0];
			Assert.Equal(new[] { through[2], through[6] }, playOff.clubid);
			Assert.Equal(new[] { through[1], through[4] }, final.clubid.OrderBy(c => c == through[4]));
			Result(playOff, 2, 2, 4, 5);
			comp.PostFixture(playOff, playOff.Time);
			Assert.Equal(through[6], game.third);
			Assert.Equal(4, comp.cup.CurrentRound);
		});
	}

	[Fact]
	public void ARedCardBansForThreeCupMatchesASecondYellowForOneAndFriendliesServeNone()
	{
		WithGame(game =>
		{
			// Two sides other than the managed one, with their squads from the database.
			foreach (int club in new[] { 74, 20 })
			{
				int[] squad = game.g_PlayerData.Where(p => p.Value.CountryDataID == club).Select(p => p.Key).Take(23).ToArray();
				game.g_ClubPlayer[club] = new ClubPlayer { players = squad, matchdayratings = new int[squad.Length] };
			}
			int straightRed = game.g_ClubPlayer[74].players[5];
			int twoYellows = game.g_ClubPlayer[74].players[6];
			int booked = game.g_ClubPlayer[20].players[7];
			Fixture cup = Played(74, 20, 1, 0);
			cup.red.Add(new GameEvent { playerid = straightRed, time = 30 });
			cup.yellow.Add(new GameEvent { playerid = twoYellows, time = 40 });
			cup.yellow.Add(new GameEvent { playerid = booked, time = 50 });
			cup.yellow.Add(new GameEvent { playerid = twoYellows, time = 60 });
			cup.red.Add(new GameEvent { playerid = twoYellows, time = 60 });
			game.PostFixture(cup, game.CurrentDate);

			Assert.Equal(3, game.Competition.matchban[straightRed]);
			Assert.Equal(1, game.Competition.matchban[twoYellows]);
			Assert.False(game.Competition.matchban.ContainsKey(booked));
			Assert.True(InternationalPlayer.IsSuspended(straightRed, 74, cup.competitiontype, 0));
			Assert.False(InternationalPlayer.IsSuspended(straightRed, 74, 5, 0));

			// A friendly serves no ban; the next cup match serves one match of each.
			Fixture friendly = Played(20, 74, 0, 0);
			friendly.competitiontype = 5;
			game.PostFixture(friendly, game.CurrentDate.AddDays(2));
			Assert.Equal(3, game.Competition.matchban[straightRed]);
			game.PostFixture(Played(20, 74, 0, 1), game.CurrentDate.AddDays(4));
			Assert.Equal(2, game.Competition.matchban[straightRed]);
			Assert.False(game.Competition.matchban.ContainsKey(twoYellows));
			Assert.False(InternationalPlayer.IsSuspended(twoYellows, 74, cup.competitiontype, 0));
		});
	}
}

/// <summary>
/// One whole tournament as England, played as a player does (LiveRun.PlayOn), shared by the tests of
/// the jobs that need it to end: on the final's day the results, the competition's tables and
/// knockouts, the schedule and the inbox are looked at; then the game goes on to the end screen,
/// its stats and back to the start screen.
/// </summary>
sealed class WholeTournament
{
	public static readonly Lazy<WholeTournament> Played = new Lazy<WholeTournament>(() => new WholeTournament());
	public readonly string FinalDay, Tables, Knockouts, Schedule, Inbox, EndScreen, Stats, Menu, Log;
	public readonly List<string> Reports;
	public readonly bool SaveKept;

	WholeTournament()
	{
		string data = GameRun.NewDataFolder();
		using (LiveRun run = LiveRun.NewGame(data))
		{
			run.PlayOn(shown => shown.Contains("Game Date: Mon 16 Jul 2018") && shown.Contains("PageName: Results & Fixtures"));
			FinalDay = run.Type("show GameCanvas/MatchdayResultsFixtureScreen");
			Tables = run.Type("click OverlayCanvas/SideBar/Menu/Panel/Competitions\nclick GameCanvas/CompetitionScreen/Headings/Headers/TablesTab\nshow GameCanvas/CompetitionScreen/GroupStages");
			Knockouts = run.Type("click GameCanvas/CompetitionScreen/Headings/Headers/KnockoutTab\nshow GameCanvas/CompetitionScreen/Knockout");
			Schedule = run.Type("click OverlayCanvas/SideBar/Menu/Panel/Schedule\nshow GameCanvas/ScheduleScreen");
			Inbox = run.Type("click OverlayCanvas/SideBar/Menu/Panel/Overview\nshow GameCanvas/OverviewScreen/OverviewInbox");
			EndScreen = run.PlayOn(shown => shown.Contains("PageName: Tournament Over")) + run.Type("show GameCanvas/EndGameScreen");
			Stats = run.Type("click GameCanvas/EndGameScreen/ContinueBtn\nshow GameCanvas/StatsScreen/Panel");
			Menu = run.Type("click GameCanvas/StatsScreen/Panel/BottomPanel/ReturnMainMenuBtn\nwait 2\nshow GameCanvas/MainMenu");
			Reports = run.Reports;
			Log = run.Finish();
		}
		SaveKept = Directory.GetFiles(data, "SM2018_save_INT*", SearchOption.AllDirectories).Length > 0;
	}
}

using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;

public class TournamentTests
{
	const string Rows = "OverlayCanvas/ModalPanel(Clone)/SettingsModal/BottomPanel/SettingsContents/";
	const string Continue = "click OverlayCanvas/TopBar/ContinueBtn\nclick GameCanvas/TacticsScreen/AutoPickButton\nshow OverlayCanvas/TopBar/PageName\n";
	const string Results = "GameCanvas/MatchdayResultsFixtureScreen/OverviewContainer/Container/Contents/ScrollView/FixturePanel/";
	const string Schedule = "GameCanvas/ScheduleScreen/Schedule/ScheduleContainer/ScrollView/SchedulePanel/";
	const string Report = "GameCanvas/MatchReportScreen/";

	// A free game as England (the team picked at first) on the quick engine, with force results
	// clicked the given number of times (1: always win, 2: always lose).
	static string QuickGame(int forceClicks)
	{
		return "click GameCanvas/MainMenu/InternationalMode/IntGameBtn\n"
			+ "click GameCanvas/TeamSelectScreen/TeamInfo/FreePlayBtn\n"
			+ "click OverlayCanvas/SideBar/Menu/Panel/Settings\nclick " + Rows + "MatchdayType/Button\n"
			+ string.Concat(Enumerable.Repeat("click " + Rows + "ForceResults/Button\n", forceClicks))
			+ "click OverlayCanvas/ModalPanel(Clone)/SettingsModal/TopPanel/CloseBtn\n";
	}

	static string Repeat(string commands, int times)
	{
		return string.Concat(Enumerable.Repeat(commands, times));
	}

	// The output cut at each top bar page name: the page, then what was shown after it.
	static List<KeyValuePair<string, string[]>> Steps(string output)
	{
		List<KeyValuePair<string, string[]>> steps = new List<KeyValuePair<string, string[]>>();
		List<string> lines = null;
		foreach (string line in output.Split('\n').Select(l => l.TrimEnd('\r')))
		{
			if (line.StartsWith("OverlayCanvas/TopBar/PageName: "))
			{
				lines = new List<string>();
				steps.Add(new KeyValuePair<string, string[]>(line.Substring(31), null));
			}
			else if (lines != null)
			{
				lines.Add(line);
				steps[steps.Count - 1] = new KeyValuePair<string, string[]>(steps[steps.Count - 1].Key, lines.ToArray());
			}
		}
		return steps;
	}

	static string Value(IEnumerable<string> lines, string path)
	{
		string line = lines.FirstOrDefault(l => l.StartsWith(path + ": "));
		return line == null ? null : line.Substring(path.Length + 2);
	}

	[Fact]
	public void AQuickMatchIsPlayedOnceAndItsScoreIsOnTheMatchdayResults()
	{
		string shows = "show " + Report + "TopPanel\nshow " + Report + "MatchStats/Competition/Date\nshow GameCanvas/MatchdayResultsFixtureScreen\n";
		GameRun run = GameRun.Play(QuickGame(0) + Repeat(Continue + shows, 45));

		List<KeyValuePair<string, string[]>> steps = Steps(run.Output);
		List<int> reports = Enumerable.Range(0, steps.Count).Where(i => steps[i].Key == "Match Report").ToList();
		// The friendlies (two, or one when the friendly draw finds no second partner) and the first
		// group match, each on its own day and each once.
		string[] dates = reports.Select(i => Value(steps[i].Value, Report + "MatchStats/Competition/Date")).ToArray();
		Assert.Equal(dates.Length, dates.Distinct().Count());
		int group = Array.IndexOf(dates, "Thu 14 Jun 2018");
		Assert.True(group >= 1);
		foreach (int i in reports)
		{
			string home = Value(steps[i].Value, Report + "TopPanel/HomeTeam/teamname");
			string away = Value(steps[i].Value, Report + "TopPanel/AwayTeam/teamname");
			Assert.Contains("England", new[] { home, away });
			// The next step is the day's results, with this match and its score.
			Assert.Equal("Results & Fixtures", steps[i + 1].Key);
			string[] results = steps[i + 1].Value;
			string row = Regex.Match(string.Join("\n", results), "/(Fixture \\d+)/HomeName: " + Regex.Escape(home) + "\n[^\n]*/AwayName: " + Regex.Escape(away)).Groups[1].Value;
			Assert.NotEqual("", row);
			string prefix = results.First(l => l.Contains("/" + row + "/HomeName")).Split(new[] { row }, StringSplitOptions.None)[0] + row;
			Assert.Equal(Value(steps[i].Value, Report + "TopPanel/ScorePanel/hometeamscore"), Value(results, prefix + "/Score/HomeScore"));
			Assert.Equal(Value(steps[i].Value, Report + "TopPanel/ScorePanel/awayteamscore"), Value(results, prefix + "/Score/AwayScore"));
		}
		// The group match counts in the group table shown with the results.
		string[] table = steps[reports[group] + 1].Value;
		int england = Enumerable.Range(1, 4).First(r => Value(table, Results + "GroupHelper/Row" + r + "/TeamName") == "England");
		Assert.Equal("1", Value(table, Results + "GroupHelper/Row" + england + "/Played"));
		Assert.DoesNotContain("Exception", run.Log);
	}

	[Fact]
	public void TheReportOfTheSecondMatchShowsItsOwnEventsOnly()
	{
		// The report screen is used again for each match; the second match's report must show what
		// the same report opened afresh from the schedule shows.
		string profile = "OverlayCanvas/ModalPanel(Clone)/PlayerProfileModal_Desktop_Int(Clone)/TopPanel";
		string manOfTheMatch = "click " + Report + "MatchStats/Manofthematch/Playernamemotm\nclick " + Report + "MatchStats/goalkeepermanofthematch/Playernamemotm\n";
		GameRun run = GameRun.Play(QuickGame(0) + Repeat(Continue + "show " + Report + "MatchStats\n" + manOfTheMatch + "show " + profile + "\nclick " + profile + "/CloseBtn\n", 35)
			+ "click " + Report + "Continue/ContinueBtn\nclick OverlayCanvas/SideBar/Menu/Panel/Schedule\n"
			+ "click \"" + Schedule + "Fixture1/Match Report\"\nshow OverlayCanvas/ModalPanel(Clone)\n");

		List<KeyValuePair<string, string[]>> steps = Steps(run.Output);
		string[] report = steps.Where(s => s.Key == "Match Report").ElementAt(1).Value;
		string modal = "OverlayCanvas/ModalPanel(Clone)/MatchReportModal_Desktop_Int(Clone)/";
		string[] fresh = steps.Last().Value.Where(l => l.StartsWith(modal)).Select(l => Report + l.Substring(modal.Length)).ToArray();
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
		Assert.Equal(name, Value(report, profile));
		Assert.DoesNotContain("Exception", run.Log);
	}

	[Fact]
	public void AlwaysWinningTheTeamWinsItsGroupMeetsTheRunnerUpOfTheNextAndWinsTheFinal()
	{
		GameRun run = GameRun.Play(QuickGame(1) + Repeat(Continue + "show GameCanvas/EndGameScreen/WinnerInfo\n", 330)
			+ "click OverlayCanvas/SideBar/Menu/Panel/Competitions\nclick GameCanvas/CompetitionScreen/Headings/Headers/TablesTab\nshow GameCanvas/CompetitionScreen/GroupStages\n"
			+ "click GameCanvas/CompetitionScreen/Headings/Headers/KnockoutTab\nshow GameCanvas/CompetitionScreen/Knockout/Panel/Final/Final\n"
			+ "click OverlayCanvas/SideBar/Menu/Panel/Schedule\nshow GameCanvas/ScheduleScreen\n");

		Assert.Contains("GameCanvas/EndGameScreen/WinnerInfo/TeamName: England", run.Output);
		// The group tables, A then B, four rows each in table order.
		string[] names = Regex.Matches(run.Output, "GroupHelper\\(Clone\\)/Row\\d/TeamName: (.+)").Select(m => m.Groups[1].Value.TrimEnd('\r')).ToArray();
		Assert.Equal("England", names[0]);
		Assert.Contains("GroupHelper(Clone)/Row1/Points: 9", run.Output);
		string runnerUpB = names[5];
		// The schedule: the friendlies, three group wins, then the last 16 against the runner-up of
		// group B, the quarter-final, the semi-final and the final, all won 5-0 and all played.
		string[] lines = Steps(run.Output).Last().Value;
		string[] rows = Enumerable.Range(0, 12).Select(f => Schedule + "Fixture" + f + "/").Where(row => Value(lines, row + "CompName") == "International Cup").ToArray();
		Assert.Equal(7, rows.Length);
		Assert.Equal(Value(lines, Schedule + "Fixture0/CompName") == "Friendly" && Value(lines, Schedule + "Fixture1/CompName") == "Friendly" ? 9 : 8, lines.Count(l => l.EndsWith("/Match Report/Image: Match Report")));
		Assert.Contains(runnerUpB, new[] { Value(lines, rows[3] + "HomeTeam"), Value(lines, rows[3] + "AwayTeam") });
		foreach (string row in rows)
		{
			bool home = Value(lines, row + "HomeTeam") == "England";
			Assert.Equal("5", Value(lines, row + "Score/" + (home ? "Home" : "Away") + "Score"));
		}
		Assert.Equal("Mon 16 Jul", Value(lines, rows[6] + "Date"));
		Assert.Contains("ENG", Regex.Matches(run.Output, "Knockout/Panel/Final/Final/Team\\d/Text: (\\w+)").Select(m => m.Groups[1].Value));
		Assert.DoesNotContain("Exception", run.Log);
	}

	[Fact]
	public void TheScheduleListsTheTeamsMatchesAndThenTheScoreOfTheFirst()
	{
		string show = "click OverlayCanvas/SideBar/Menu/Panel/Schedule\nshow OverlayCanvas/TopBar/PageName\nshow GameCanvas/ScheduleScreen\n";
		GameRun run = GameRun.Play(QuickGame(0) + show + Repeat(Continue, 13) + "click " + Report + "Continue/ContinueBtn\n" + show);

		List<KeyValuePair<string, string[]>> steps = Steps(run.Output).Where(s => s.Key == "Schedule").ToList();
		string[] before = steps[0].Value;
		string[] after = steps[1].Value;
		// The friendlies (two, or one when the friendly draw finds no second partner), then the
		// three group matches, in date order.
		string[] competitions = Enumerable.Range(0, 6).Select(f => Value(before, Schedule + "Fixture" + f + "/CompName")).TakeWhile(c => c != null).ToArray();
		string[] days = Enumerable.Range(0, competitions.Length).Select(f => Value(before, Schedule + "Fixture" + f + "/Date")).ToArray();
		Assert.Equal(new[] { "International Cup", "International Cup", "International Cup" }, competitions.SkipWhile(c => c == "Friendly"));
		Assert.InRange(competitions.Length, 4, 5);
		Assert.Equal(new[] { "Thu 14 Jun", "Tue 19 Jun", "Sun 24 Jun" }, days.Skip(competitions.Length - 3));
		Assert.Contains(days[0], new[] { "Wed 06 Jun", "Sat 09 Jun" });
		Assert.DoesNotContain(before, l => l.Contains("/Score/"));
		Assert.NotNull(Value(before, Schedule + "Fixture0/KickOff/Value"));
		// After the first friendly its row gives the score and the report; the next still the kick-off.
		Assert.NotNull(Value(after, Schedule + "Fixture0/Score/HomeScore"));
		Assert.Equal("Match Report", Value(after, Schedule + "Fixture0/Match Report/Image"));
		Assert.Null(Value(after, Schedule + "Fixture1/Score/HomeScore"));
		Assert.NotNull(Value(after, Schedule + "Fixture1/KickOff/Value"));
		Assert.DoesNotContain("Exception", run.Log);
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
	static void WithGame(Action<InternationalGame> test)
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

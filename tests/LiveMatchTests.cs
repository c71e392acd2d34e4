using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using Xunit;

public class LiveMatchTests
{
	const string Tactics = "OverlayCanvasMatch/TacticsScreen_Desktop";
	const string TopPanel = "OverlayCanvasMatch/MatchOverlay/MatchDayTopPanel_Desktop";
	const string Menu = "OverlayCanvasMatch/MatchOverlay/SideBarMatch/Menu/Panel";

	[Fact]
	public void AMatchWatchedLiveTakesASubstitutionAndATacticsChangeAndTheGameGoesOn()
	{
		using (LiveRun run = LiveRun.ToFirstMatch())
		{
			string start = run.Type("show " + TopPanel + "/ScorePanel");
			for (int i = 0; i < 3; i++)
			{
				run.Type("click " + TopPanel + "/MatchControls/Speed");
			}

			// The first outfield player on the bench that the screen takes (an injured one is refused)
			// comes on for the striker, and the side turns attacking.
			run.Type("click " + Menu + "/Tactics");
			string shown = run.Type("show " + Tactics);
			List<string> pitch = Shirts(shown, "TacticPitch/Formation");
			string on = Shirts(shown, "SubBench").First(player =>
			{
				run.Type("drag " + Tactics + "/SubBench/" + player + "/PlayerShirt " + Tactics + "/TacticPitch/Formation/" + pitch.Last() + "/PlayerShirt");
				return run.Type("show " + Tactics + "/TacticPitch/Formation").Contains("/" + player + "/");
			});
			run.Type("click " + Tactics + "/TeamInstructions/Content/TeamInstrPanel/Mentality/RightBtn");
			Assert.Contains("Mentality/Options/OptionsText: Attacking", run.Type("show " + Tactics + "/TeamInstructions"));
			run.Type("click " + TopPanel + "/TacticsControls/ConfirmBtn");
			// Opening the tactics again at once and confirming nothing new, which puts the screen back
			// to the tactics the engine plays, loses neither change.
			run.Type("click " + Menu + "/Tactics");
			run.Type("click " + TopPanel + "/TacticsControls/ConfirmBtn");
			run.Type("wait 3");
			run.Type("click " + Menu + "/PlayerStats");
			string players = run.Type("show OverlayCanvasMatch/PlayerStatsScreen");
			Assert.True(Marked(players, Name(shown, on), "SubOn"), players);
			Assert.True(Marked(players, Name(shown, pitch.Last()), "SubOff"), players);
			run.Type("click " + Menu + "/Tactics");
			Assert.Contains("Mentality/Options/OptionsText: Attacking", run.Type("show " + Tactics + "/TeamInstructions"));
			run.Type("click " + TopPanel + "/TacticsControls/ConfirmBtn");

			// Half time, injuries and red cards stop the match on the tactics screen until confirmed.
			string end = string.Empty;
			for (int i = 0; i < 40 && !end.Contains("ContinueBtn/Text: Continue"); i++)
			{
				run.Type("click " + TopPanel + "/TacticsControls/ConfirmBtn");
				run.Type("wait 10");
				end = run.Type("show OverlayCanvasMatch/MatchOverlay");
			}
			Match fullTime = Regex.Match(end, @"CommentryBox/Text: Full time: .+ (\d+) - (\d+) ");
			Assert.True(fullTime.Success, end);
			Assert.Contains("ScorePanel/HomeScore: " + fullTime.Groups[1].Value + "\n", end);
			Assert.Contains("ScorePanel/AwayScore: " + fullTime.Groups[2].Value + "\n", end);
			Assert.Matches(@"ScorePanel/Time: 0\d:", start);
			Assert.Matches(@"ScorePanel/Time: 9\d:", end);
			run.Type("click " + Menu + "/Overview");
			Assert.Matches(@"Stat1/HomeText: [1-9]\d? %", run.Type("show OverlayCanvasMatch/OverviewMode_Desktop/statsPanel"));

			// Back in the game's scene: the match report of that score, then the game goes on.
			run.Type("click OverlayCanvasMatch/MatchOverlay/ContinueBtn");
			run.Type("wait 5");
			string report = run.Type("show GameCanvas/MatchReportScreen/TopPanel/ScorePanel");
			Assert.Contains("hometeamscore: " + fullTime.Groups[1].Value, report);
			Assert.Contains("awayteamscore: " + fullTime.Groups[2].Value, report);
			run.Type("click GameCanvas/MatchReportScreen/Continue/ContinueBtn");
			Assert.Contains("PageName: Results & Fixtures", run.Type("show OverlayCanvas/TopBar"));
			Assert.DoesNotContain("Exception", run.Finish());
		}
	}

	[Fact]
	public void AFourthSubstitutionIsRefused()
	{
		using (LiveRun run = LiveRun.ToFirstMatch())
		{
			run.Type("click " + Menu + "/Tactics");
			string shown = run.Type("show " + Tactics);
			List<string> pitch = Shirts(shown, "TacticPitch/Formation");
			List<string> bench = Shirts(shown, "SubBench");
			// Bench players come on for the last ones on the pitch (the striker's slot first), an injured
			// one being refused: the fourth is refused.
			List<string> came = new List<string>();
			int next = 0;
			for (; came.Count < 3; next++)
			{
				run.Type("drag " + Tactics + "/SubBench/" + bench[next] + "/PlayerShirt " + Tactics + "/TacticPitch/Formation/" + pitch[pitch.Count - 1 - came.Count] + "/PlayerShirt");
				if (run.Type("show " + Tactics + "/TacticPitch/Formation").Contains("/" + bench[next] + "/"))
				{
					came.Add(bench[next]);
				}
			}
			run.Type("drag " + Tactics + "/SubBench/" + bench[next] + "/PlayerShirt " + Tactics + "/TacticPitch/Formation/" + pitch[pitch.Count - 4] + "/PlayerShirt");
			Assert.Contains("Toast/Text: You have used all your substitutes.", run.Type("show Toast"));
			Assert.Contains("/" + pitch[pitch.Count - 4] + "/", run.Type("show " + Tactics + "/TacticPitch/Formation"));
			Assert.Contains("/" + bench[next] + "/", run.Type("show " + Tactics + "/SubBench"));
			run.Type("click " + TopPanel + "/TacticsControls/ConfirmBtn");
			for (int i = 0; i < 3; i++)
			{
				run.Type("click " + TopPanel + "/MatchControls/Speed");
			}
			run.Type("wait 5");
			run.Type("click " + Menu + "/PlayerStats");
			string players = run.Type("show OverlayCanvasMatch/PlayerStatsScreen");
			// The player stats list only the first 18 of the team sheet, so a substitute further down
			// may not be listed: the refused fourth must not have come on, and the others did.
			Assert.Contains(came, shirt => Marked(players, Name(shown, shirt), "SubOn"));
			Assert.False(Marked(players, Name(shown, bench[next]), "SubOn"));
		}
	}

	[Fact]
	public void ASubstituteForTheCaptainKeepsTheCaptaincyAndACancelledSwapKeepsWhatWasConfirmed()
	{
		using (LiveRun run = LiveRun.ToFirstMatch())
		{
			// A good part of the first half is played, so that the players on the pitch are tired.
			for (int i = 0; i < 3; i++)
			{
				run.Type("click " + TopPanel + "/MatchControls/Speed");
			}
			run.Type("wait 20");
			run.Type("click " + Menu + "/Tactics");
			string shown = run.Type("show " + Tactics);
			string captain = Regex.Match(shown, "/Captain/Options/OptionsText: (.+)\n").Groups[1].Value;
			string off = Shirts(shown, "TacticPitch/Formation").First(shirt => captain.EndsWith(" " + Name(shown, shirt)));
			string on = Shirts(shown, "SubBench").First(player =>
			{
				run.Type("drag " + Tactics + "/SubBench/" + player + "/PlayerShirt " + Tactics + "/TacticPitch/Formation/" + off + "/PlayerShirt");
				return run.Type("show " + Tactics + "/TacticPitch/Formation").Contains("/" + player + "/");
			});
			run.Type("click " + TopPanel + "/TacticsControls/ConfirmBtn");
			run.Type("wait 2");
			run.Type("click " + Menu + "/Tactics");
			string confirmed = run.Type("show " + Tactics);
			Assert.EndsWith(" " + Name(shown, on), Regex.Match(confirmed, "/Captain/Options/OptionsText: (.+)\n").Groups[1].Value);

			// Two players on the pitch are swapped and the swap is cancelled: the fresh substitute
			// is still shown fitter than the tired captain on the bench.
			List<string> pitch = Shirts(confirmed, "TacticPitch/Formation");
			run.Type("drag " + Tactics + "/TacticPitch/Formation/" + pitch[0] + "/PlayerShirt " + Tactics + "/TacticPitch/Formation/" + pitch[1] + "/PlayerShirt");
			run.Type("click " + TopPanel + "/TacticsControls/CancelBtn");
			run.Type("wait 2");
			run.Type("click " + Menu + "/Tactics");
			string cancelled = run.Type("show " + Tactics);
			Assert.True(Fitness(cancelled, on) > Fitness(cancelled, off), cancelled);
			Assert.DoesNotContain("Exception", run.Finish());
		}
	}

	[Fact]
	public void AMatchFromASeedEndsWithTheGoalsAmongItsEventsAsScoresAndPlaysTheSameAgain()
	{
		int goals = 0;
		for (int seed = 1; seed <= 10; seed++)
		{
			cSoccerEngine engine = Play(seed);
			foreach (string side in new[] { "home", "away" })
			{
				int scored = engine.match.events.Count(e => e.state == cMatch.STATE_GOAL && e.scoringTeam() == side);
				Assert.Equal(scored, engine.matchStats.teams[side].score);
				goals += scored;
			}
			Assert.Equal(Events(engine), Events(Play(seed)));
		}
		Assert.True(goals > 0);
	}

	[Fact]
	public void TheManagedSideLoadedWithFieldsAtZeroHoldsAnEvenSide()
	{
		// LoadTeamToSE leaves the managed side's stamina and, at home, its passing (crossing, corners
		// and distribution too) at 0, which has no effect: the even sides stay even.
		int scored = 0;
		int conceded = 0;
		for (int seed = 1; seed <= 100; seed++)
		{
			SeFixtureInfo.SeFixtureInfoTeamData home = Side("Home");
			foreach (SeFixtureInfo.SePlayerInfo player in home.players)
			{
				player.passing = 0;
				player.stamina = 0;
			}
			cSoccerEngine engine = Play(seed, home);
			scored += engine.matchStats.teams["home"].score;
			conceded += engine.matchStats.teams["away"].score;
		}
		Assert.True(scored * 5 > conceded * 4, scored + " - " + conceded);
	}

	// Plays a whole match between two even sides (or the home side given), answering every question
	// the engine asks at once.
	static cSoccerEngine Play(int seed, SeFixtureInfo.SeFixtureInfoTeamData home = null)
	{
		SeController controller = new SeController();
		controller.seFixInfo = new SeFixtureInfo();
		controller.seFixInfo.fixtureInfo.home = home ?? Side("Home");
		controller.seFixInfo.fixtureInfo.away = Side("Away");
		cSoccerEngine engine = new cSoccerEngine(seed, controller);
		for (int i = 0; i < 10000 && !engine.match.finished; i++)
		{
			engine.update(5f);
			engine.match.clearSuggestedTacticsChange();
		}
		Assert.True(engine.match.finished);
		return engine;
	}

	static SeFixtureInfo.SeFixtureInfoTeamData Side(string name)
	{
		SeFixtureInfo.SeFixtureInfoTeamData side = new SeFixtureInfo.SeFixtureInfoTeamData { name = name, inst = new cInstructions { mentality = 3 } };
		side.players = new SeFixtureInfo.SePlayerInfo[24];
		for (int p = 0; p < side.players.Length; p++)
		{
			bool keeper = p == 1 || p == 12;
			side.players[p] = new SeFixtureInfo.SePlayerInfo
			{
				id = p, surName = name + p, pos = keeper ? 1 : 2, rating = 70,
				handling = keeper ? 14 : 0, shotStopping = keeper ? 14 : 0, oneOnOnes = keeper ? 14 : 0,
				passing = 12, control = 12, creativity = 12, finishing = 12, tackling = 12, pace = 12, dribbling = 12, positioning = 12, stamina = 14
			};
		}
		return side;
	}

	static List<string> Events(cSoccerEngine engine)
	{
		return engine.match.events.Select(e => e.time + " " + e.state + " " + e.team + " " + e.player).ToList();
	}

	// The player objects (Player<id>) of the shown tactics screen's pitch or bench, in the order shown,
	// keepers left out.
	static List<string> Shirts(string shown, string place)
	{
		return Regex.Matches(shown, "/" + place + @"/(Player\d+)/PlayerShirt/Pos: (\w+)").Where(m => m.Groups[2].Value != "GK").Select(m => m.Groups[1].Value).ToList();
	}

	static int Fitness(string shown, string shirt)
	{
		return int.Parse(Regex.Match(shown, "/" + shirt + @"/PlayerShirt/progbar/pointstext: (\d+)%").Groups[1].Value);
	}

	static string Name(string shown, string shirt)
	{
		return Regex.Match(shown, "/" + shirt + @"/PlayerShirt/PlayerNameBox/Text: (.+)\n").Groups[1].Value;
	}

	// Whether the match's player stats show that mark (SubOn, SubOff) on a row of the named player;
	// both sides are listed, and the managed one may be either.
	static bool Marked(string players, string name, string mark)
	{
		return Regex.Matches(players, @"(\w+Players/Player \d+)/Name: " + Regex.Escape(name) + "\n").Any(m => players.Contains(m.Groups[1].Value + "/" + mark + "/Text: "));
	}
}

/// <summary>
/// Runs the program and types one command at a time, handing back what that command printed, so a
/// test can pick its next command from what the screen shows (the line-up differs from run to run).
/// </summary>
sealed class LiveRun : IDisposable
{
	const string Marker = "end-of-command";
	readonly Process process;
	readonly System.Threading.Tasks.Task<string> log;

	public readonly List<string> Reports = new List<string>();

	LiveRun(string dataFolder)
	{
		DirectoryInfo framework = new DirectoryInfo(AppContext.BaseDirectory.TrimEnd(Path.DirectorySeparatorChar));
		string program = Path.Combine(framework.Parent.Parent.Parent.Parent.FullName, "start", "bin", framework.Parent.Name, framework.Name, "Start.dll");
		ProcessStartInfo start = new ProcessStartInfo("dotnet", "\"" + program + "\"")
		{
			RedirectStandardInput = true,
			RedirectStandardOutput = true,
			RedirectStandardError = true,
			UseShellExecute = false
		};
		start.Environment["UNITY_PERSISTENT_DATA_PATH"] = dataFolder ?? GameRun.NewDataFolder();
		process = Process.Start(start);
		log = process.StandardError.ReadToEndAsync();
	}

	// A new game with England in free play, on to its first match, watched live: the results, the
	// tactics (picked by the assistant, as the line-up may hold an injured player), the preview; the
	// messages of the days before may take more steps.
	public static LiveRun ToFirstMatch()
	{
		LiveRun run = NewGame();
		for (int i = 0; i < 30 && !run.Type("show OverlayCanvasMatch/MatchOverlay").Contains("ScorePanel/HomeScore: 0"); i++)
		{
			run.Type("click GameCanvas/TacticsScreen/AutoPickButton");
			run.Type("click OverlayCanvas/TopBar/ContinueBtn");
		}
		Assert.Contains("ScorePanel/HomeScore: 0", run.Type("show OverlayCanvasMatch/MatchOverlay"));
		return run;
	}

	// A new game with England (the team picked at first) in free play, on its first day.
	public static LiveRun NewGame(string dataFolder = null)
	{
		LiveRun run = new LiveRun(dataFolder);
		run.Type("click GameCanvas/MainMenu/InternationalMode/IntGameBtn");
		run.Type("click GameCanvas/TeamSelectScreen/TeamInfo/FreePlayBtn");
		run.Type("wait 5");
		return run;
	}

	// Goes on as a player does until `stop` holds of what is shown (the top bar, or the report of a
	// match just played) and gives that back. The assistant picks the line-up when the tactics
	// screen asks for one; each match of the managed side is watched live, sped up, to full time
	// (half time, injuries and red cards confirmed on the tactics screen), and its report is read
	// (kept in Reports) and left for the day's results.
	public string PlayOn(Func<string, bool> stop)
	{
		const string Match = "OverlayCanvasMatch/MatchOverlay";
		for (int step = 0; step < 600; step++)
		{
			string shown = Type("show OverlayCanvas/TopBar");
			if (Type("show " + Match).Contains("ScorePanel/HomeScore: "))
			{
				for (int i = 0; i < 3; i++)
				{
					Type("click " + Match + "/MatchDayTopPanel_Desktop/MatchControls/Speed");
				}
				for (int i = 0; i < 200 && !Type("show " + Match + "/ContinueBtn").Contains("ContinueBtn/Text: Continue"); i++)
				{
					Type("click " + Match + "/MatchDayTopPanel_Desktop/TacticsControls/ConfirmBtn");
					Type("wait 10");
				}
				Type("click " + Match + "/ContinueBtn");
				Type("wait 5");
				shown = Type("show GameCanvas/MatchReportScreen/TopPanel") + Type("show GameCanvas/MatchReportScreen/MatchStats/Competition");
				Reports.Add(shown);
			}
			if (stop(shown))
			{
				return shown;
			}
			if (shown.Contains("PageName: Tactics"))
			{
				Type("click GameCanvas/TacticsScreen/AutoPickButton");
			}
			// The report hides the top bar and has a continue button of its own.
			Type(shown.Contains("OverlayCanvas/TopBar/") ? "click OverlayCanvas/TopBar/ContinueBtn" : "click GameCanvas/MatchReportScreen/Continue/ContinueBtn");
		}
		throw new InvalidOperationException("the game did not get to what was looked for");
	}

	// Plays on to the report of the managed side's next match and gives it back.
	public string NextReport()
	{
		int played = Reports.Count;
		return PlayOn(shown => Reports.Count > played);
	}

	public string Type(string command)
	{
		process.StandardInput.WriteLine(command);
		process.StandardInput.WriteLine("show " + Marker);
		StringBuilder printed = new StringBuilder();
		string line;
		while ((line = process.StandardOutput.ReadLine()) != null && line != "error: no object at " + Marker)
		{
			printed.Append(line).Append('\n');
		}
		return printed.ToString();
	}

	// Ends the input and gives back what the program logged.
	public string Finish()
	{
		process.StandardInput.Close();
		process.StandardOutput.ReadToEnd();
		process.WaitForExit();
		return log.Result;
	}

	public void Dispose()
	{
		if (!process.HasExited)
		{
			Finish();
		}
		process.Dispose();
	}
}

/*
 * Checks the international team select screen: which drawn teams can start free play, the confirm
 * and shuffle buttons, and the shape of each random group draw. Both tests parse the printed group
 * list with Draws, which cuts every 32 printed team lines into one draw of eight groups of four.
 * The first test then splits the output at each repeated title text to get one info-panel block
 * per pick. The second test checks every draw against the pots below and against continent codes
 * read from countries.csv in the test's base directory.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using Xunit;

public class NewGameTests
{
	const string Start = "click GameCanvas/MainMenu/InternationalMode/IntGameBtn\n";
	const string Groups = "GameCanvas/TeamSelectScreen/GroupList/GroupListView/ScrollView/GroupListContent/";
	const string TeamInfo = "GameCanvas/TeamSelectScreen/TeamInfo";
	/// <summary>
	/// Showing the top panel prints its title text, which the first test splits on to separate
	/// consecutive team info printouts.
	/// </summary>
	const string Separator = "show GameCanvas/TeamSelectScreen/Top\n";
	/// <summary>
	/// Teams for which free play must be refused, with the no-tickets text shown instead.
	/// </summary>
	static readonly string[] Restricted = { "Brazil", "Germany", "Spain", "France", "Argentina", "Belgium", "Croatia", "Portugal" };

	// The pots of InternationalComp, by name.
	static readonly string[][] Pots =
	{
		new[] { "Russia", "Germany", "Brazil", "Portugal", "Argentina", "Belgium", "Poland", "France" },
		new[] { "Spain", "Peru", "Switzerland", "England", "Colombia", "Mexico", "Uruguay", "Croatia" },
		new[] { "Denmark", "Iceland", "Costa Rica", "Sweden", "Tunisia", "Egypt", "Senegal", "Iran" },
		new[] { "Serbia", "Nigeria", "Australia", "Japan", "Morocco", "Panama", "Korea Republic", "Saudi Arabia" }
	};

	// Every draw the team select screen printed: 8 groups of 4 names, in slot order.
	static List<string[][]> Draws(string output)
	{
		// The pattern accepts any group and slot digit, so only print order keeps groups apart;
		// Trim drops trailing spaces or carriage returns.
		List<string> teams = Regex.Matches(output, @"GroupListContent/Group\d/Team\d: (.+)").Select(m => m.Groups[1].Value.Trim()).ToList();
		// Integer division drops an incomplete last draw, so 40 team lines give one draw and the
		// last 8 are ignored. Draw d, group g starts at index d*32+g*4; for example draw 1, group
		// 2 starts at 40.
		return Enumerable.Range(0, teams.Count / 32)
			.Select(d => Enumerable.Range(0, 8).Select(g => teams.Skip(d * 32 + g * 4).Take(4).ToArray()).ToArray())
			.ToList();
	}

	[Fact]
	public void FreePlayTakesAnUnrestrictedTeamIntoTheGameButNoRestrictedOne()
	{
		// A fresh data folder keeps files from other tests out of this run and lets its save and
		// prefs be read afterwards.
		string data = GameRun.NewDataFolder();
		// Slot 0 of each group holds a pot 1 side (six of them restricted), slot 3 a pot 4 side (none).
		string picks = string.Concat(Enumerable.Range(0, 8).Select(g => "click " + Groups + "Group" + g + "/Team0\n" + Separator + "show " + TeamInfo + "\n"));
		// After the picks, confirm is clicked and expected to be inactive, shuffle picks a team,
		// and the last group's slot 3 side (pot 4) is taken into free play.
		GameRun run = GameRun.Play(Start + "show GameCanvas/TeamSelectScreen/GroupList\n" + Separator + "show " + TeamInfo + "\n" + picks
			+ "click " + TeamInfo + "/ConfirmBtn\nclick " + TeamInfo + "/ShuffleBtn\n" + Separator + "show " + TeamInfo + "/TeamName\n"
			+ "click " + Groups + "Group7/Team3\nclick " + TeamInfo + "/FreePlayBtn\nshow OverlayCanvas/TopBar\n", data);

		string[][] draw = Draws(run.Output).Single();
		// Skip(1) drops the text before the first title. infos[0] is the panel before any pick,
		// infos[1] to infos[8] follow the picks, and infos[9] follows the shuffle.
		string[] infos = run.Output.Split("Top/Text: Select the country you will manage").Skip(1).ToArray();
		Assert.Contains("TeamName: England", infos[0]);
		Assert.Contains("FreePlayBtn/Text: Play for Free", infos[0]);
		for (int g = 0; g < 8; g++)
		{
			string team = draw[g][0];
			Assert.Contains("TeamName: " + team, infos[g + 1]);
			Assert.DoesNotContain("ConfirmBtn/Text", infos[g + 1]);
			bool restricted = Restricted.Contains(team);
			// Free play and the no-tickets notice exclude each other: unrestricted teams get the
			// button, restricted ones the notice.
			Assert.Equal(!restricted, infos[g + 1].Contains("FreePlayBtn/Text: Play for Free"));
			Assert.Equal(restricted, infos[g + 1].Contains("NoCreditsText: You have no International Tickets."));
		}
		// A click on an inactive object is reported as an error line in the output rather than
		// stopping the run.
		Assert.Contains("error: " + TeamInfo + "/ConfirmBtn is not active", run.Output);
		string shuffled = Regex.Match(infos[9], "TeamName: (.+)").Groups[1].Value.Trim();
		// Shuffle may land on any of the 32 drawn teams, so only membership is checked.
		Assert.Contains(shuffled, draw.SelectMany(group => group));

		Assert.Contains("OverlayCanvas/TopBar/TeamName: " + draw[7][3], run.Output);
		Assert.Contains("OverlayCanvas/TopBar/PageName: Overview", run.Output);
		// Every group team gets its two friendlies, with teams from outside the draw among the partners.
		Assert.DoesNotContain("not enough friendlies", run.Log);
		// Group 1 holds the country name; at least one logged friendly must belong to a country
		// outside all eight groups.
		Assert.Contains(Regex.Matches(run.Log, @"FRIENDLIES: country \d+ \((.+)\), has ([12]) friendlies"), m => !draw.Any(group => group.Contains(m.Groups[1].Value)));
		Assert.True(File.Exists(Path.Combine(data, "SM2018_save_INT")));
		// Free play must leave no positive ticket count in the prefs file, where a tab separates
		// key and value.
		Assert.DoesNotMatch(@"prefnumintertickets\t[1-9]", File.ReadAllText(Path.Combine(data, "PlayerPrefs.txt")));
		Assert.DoesNotContain("Exception", run.Log);
	}

	[Fact]
	public void EveryDrawTakesOneTeamFromEachPotAndSplitsTheContinents()
	{
		// After the header row, column 2 is used as the team name key and column 4 as the
		// continent code; ToDictionary throws on a duplicate name.
		Dictionary<string, string> continents = File.ReadAllLines(Path.Combine(AppContext.BaseDirectory, "Resources", "Database", "countries.csv"))
			.Skip(1).Select(line => line.Split(',')).ToDictionary(f => f[2], f => f[4]);
		string show = "show GameCanvas/TeamSelectScreen/GroupList\n";
		// The initial list plus two RandomBtn redraws give three printed draws.
		GameRun run = GameRun.Play(Start + show + "click GameCanvas/TeamSelectScreen/RandomBtn\n" + show + "click GameCanvas/TeamSelectScreen/RandomBtn\n" + show);

		List<string[][]> draws = Draws(run.Output);
		Assert.Equal(3, draws.Count);
		foreach (string[][] draw in draws)
		{
			// 32 distinct names means no team appears twice within a draw.
			Assert.Equal(32, draw.SelectMany(group => group).Distinct().Count());
			foreach (string[] group in draw)
			{
				for (int pot = 0; pot < 4; pot++)
				{
					// The slot index equals the pot index, so slot 0 comes from the first pot, and
					// so on.
					Assert.Contains(group[pot], Pots[pot]);
				}
				// At most two European sides (continent 1) and one from each other continent.
				foreach (IGrouping<string, string> continent in group.GroupBy(team => continents[team]))
				{
					// The message lists the group, so a failure shows which group broke the rule.
					Assert.True(continent.Count() <= (continent.Key == "1" ? 2 : 1), string.Join(", ", group));
				}
			}
		}
		Assert.DoesNotContain("Exception", run.Log);
	}
}

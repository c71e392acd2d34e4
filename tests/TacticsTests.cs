using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using Xunit;

public class TacticsTests
{
	const string NewGame = "click GameCanvas/MainMenu/InternationalMode/IntGameBtn\nclick GameCanvas/TeamSelectScreen/TeamInfo/FreePlayBtn\n";
	const string Continue = "click GameCanvas/MainMenu/InternationalMode/IntGameBtn\nclick \"OverlayCanvas/ModalPanel(Clone)/LaunchGameModal_Int(Clone)/BottomPanel/Content/InternationalBackground/Grid/IntGameBtn\"\n";
	const string Tactics = "click OverlayCanvas/SideBar/Menu/Panel/Tactics\n";
	const string Pitch = "GameCanvas/TacticsScreen/TacticPitch/Formation/";
	const string Bench = "GameCanvas/TacticsScreen/SquadContainer/SubBench/";

	[Fact]
	public void ChangesAreKeptAfterASaveAndAKeeperCannotTakeAnOutfieldPlace()
	{
		// 4-3-3, the next captain and the next tempo, saved from the settings; after a restart the
		// keepers are swapped, and a keeper dropped on an outfield player changes nothing.
		string data = GameRun.NewDataFolder();
		string instructions = "show GameCanvas/TacticsScreen/PlayerInstructions\nshow GameCanvas/TacticsScreen/TeamInstructions\n";
		GameRun first = GameRun.Play(NewGame + Tactics + "show GameCanvas/TacticsScreen\n"
			+ "click \"GameCanvas/TacticsScreen/FormationOptions/FormationContent/ScrollView/FormationPanel/Formation 1\"\n"
			+ "click GameCanvas/TacticsScreen/PlayerInstructions/Content/Captain/RightBtn\n"
			+ "click GameCanvas/TacticsScreen/TeamInstructions/Content/TeamInstrPanel/Tempo/RightBtn\n" + instructions
			+ "click OverlayCanvas/SideBar/Menu/Panel/Settings\nclick \"OverlayCanvas/ModalPanel(Clone)/SettingsModal/BottomPanel/SettingsContents/Save/Button\"\n", data);
		string keeper = Regex.Match(first.Output, Pitch + @"(Player\d+)/PlayerShirt/Pos: GK").Groups[1].Value;
		string reserve = Regex.Match(first.Output, Bench + @"(Player\d+)/PlayerShirt/Pos: GK").Groups[1].Value;
		string outfield = Regex.Match(first.Output, Pitch + @"(Player\d+)/PlayerShirt/Pos: (?!GK)").Groups[1].Value;
		string[] captains = Values(first.Output, "Captain");
		string[] tempos = Values(first.Output, "Tempo");
		Assert.NotEqual(captains[0], captains[1]);
		Assert.NotEqual(tempos[0], tempos[1]);

		// An outfield player from the bench comes on for the penalty taker, and the free kick taker goes
		// to the bench for another: each role goes with the slot, then it is saved.
		string taker = Holder(first.Output, "PenaltyTaker");
		string freeKicks = Holder(first.Output, "FreeKicks");
		string[] benchOutfield = Regex.Matches(first.Output, Bench + @"(Player\d+)/PlayerShirt/Pos: (?!GK)").Select(m => m.Groups[1].Value).ToArray();
		string takerSub = benchOutfield.First();
		string freeKicksSub = benchOutfield.Last();
		GameRun second = GameRun.Play(Continue + Tactics + "show GameCanvas/TacticsScreen\n"
			+ "drag " + Bench + reserve + "/PlayerShirt " + Pitch + keeper + "/PlayerShirt\n"
			+ "drag " + Pitch + reserve + "/PlayerShirt " + Pitch + outfield + "/PlayerShirt\n"
			+ "drag " + Bench + takerSub + "/PlayerShirt " + Pitch + taker + "/PlayerShirt\n"
			+ "drag " + Pitch + freeKicks + "/PlayerShirt " + Bench + freeKicksSub + "/PlayerShirt\n"
			+ "click OverlayCanvas/SideBar/Menu/Panel/Settings\nclick \"OverlayCanvas/ModalPanel(Clone)/SettingsModal/BottomPanel/SettingsContents/Save/Button\"\n"
			+ "click OverlayCanvas/SideBar/Menu/Panel/Overview\n" + Tactics + "show OverlayCanvas/TopBar/PageName\nshow GameCanvas/TacticsScreen\n", data);
		// The captain is kept (the drags below may hand his role on); so is the tempo.
		Assert.Equal(captains[1], Values(second.Output, "Captain")[0]);
		Assert.Equal(new[] { tempos[1], tempos[1] }, Values(second.Output, "Tempo"));
		string[] positions = Regex.Matches(second.Output, Pitch + @"Player\d+/PlayerShirt/Pos: (\w+)").Select(m => m.Groups[1].Value).Take(11).ToArray();
		Assert.Equal(new[] { "GK", "DR", "DC", "DC", "DL", "MC", "DMC", "MC", "FR", "ST", "FL" }, positions);
		string after = second.Output.Substring(second.Output.LastIndexOf("PageName: Tactics"));
		Assert.Contains(Pitch + reserve + "/PlayerShirt/Pos: GK", after);
		Assert.Contains(Bench + keeper + "/", after);
		Assert.Contains(Pitch + outfield + "/", after);
		ManagedClubInter saved = ES2.Load<InternationalGame>(System.IO.Path.Combine(data, "SM2018_save_INT") + "?tag=intergame").ManagedClub[0];
		Assert.Equal("Player" + saved.PenaltyTakerID, takerSub);
		Assert.Equal("Player" + saved.DeadballTakerID, freeKicksSub);
		Assert.Equal(new[] { saved.CaptainID, saved.PenaltyTakerID, saved.DeadballTakerID, saved.CornerTakerID, saved.PlaymakerID },
			new[] { saved.Captain, saved.PenaltyTaker, saved.DeadballTaker, saved.CornerTaker, saved.Playmaker }.Select(slot => saved.Lineup[slot]));
		Assert.DoesNotContain("Exception", first.Log + second.Log);
	}

	[Fact]
	public void AutoPickLeavesTheCaptainHisRolesWhenHeIsPickedAgainInAnotherSlot()
	{
		// In the assistant's eleven the captain (a defender) and the two defenders before him are
		// moved round; the assistant picks him again, and he keeps his roles.
		using (LiveRun run = LiveRun.NewGame())
		{
			run.Type(Tactics.Trim());
			run.Type("click GameCanvas/TacticsScreen/AutoPickButton");
			string shown = run.Type("show GameCanvas/TacticsScreen");
			string[] pitch = Regex.Matches(shown, Pitch + @"(Player\d+)/PlayerShirt/Pos: ").Select(m => m.Groups[1].Value).ToArray();
			run.Type("drag " + Pitch + Holder(shown, "Captain") + "/PlayerShirt " + Pitch + pitch[2] + "/PlayerShirt");
			run.Type("drag " + Pitch + pitch[2] + "/PlayerShirt " + Pitch + pitch[1] + "/PlayerShirt");
			run.Type("click GameCanvas/TacticsScreen/AutoPickButton");
			string picked = run.Type("show GameCanvas/TacticsScreen");
			Assert.Contains(Pitch + Holder(shown, "Captain") + "/", picked);
			Assert.Equal(Values(shown, "Captain"), Values(picked, "Captain"));
			Assert.Equal(Values(shown, "FreeKicks"), Values(picked, "FreeKicks"));
			Assert.DoesNotContain("Exception", run.Finish());
		}
	}

	// The pitch player who holds a role in the first tactics shown: the one whose name ends the role's.
	static string Holder(string output, string role)
	{
		string name = Values(output, role)[0];
		return Regex.Matches(output, Pitch + @"(Player\d+)/PlayerShirt/PlayerNameBox/Text: (.+)").First(m => name.EndsWith(" " + m.Groups[2].Value)).Groups[1].Value;
	}

	static string[] Values(string output, string option)
	{
		return Regex.Matches(output, "/" + option + "/Options/OptionsText: (.+)").Select(m => m.Groups[1].Value).ToArray();
	}

	// The line-up rule checked before a match: the starting eleven (the first 11 of the line-up)
	// may hold no injured player, nor one banned from the next fixture's competition.
	[Fact]
	public void AnInjuredOrBannedStarterMakesTheLineupInvalid()
	{
		TournamentTests.WithGame(game =>
		{
			// The managed side's players are the test's own.
			game.CurrentDate = new DateTime(2018, 6, 16, 10, 0, 0);
			game.g_PlayerData = new Dictionary<int, PlayerData>();
			for (int i = 0; i < 23; i++)
			{
				game.ManagedClub[0].Lineup[i] = 901 + i;
				game.g_PlayerData[901 + i] = new PlayerData { CountryDataID = 64 };
			}
			Fixture next = new Fixture { competitiontype = 5, competitionid = 1 };
			next.clubid[0] = 64;
			next.clubid[1] = 74;
			game.Schedule.AddFixture(next, new DateTime(2018, 6, 17, 15, 0, 0));

			Assert.True(Matchday.ValidateTacticsInt().success);

			// A ban counts in the tournament only, not in a friendly.
			game.Competition.matchban[905] = 1;
			Assert.True(Matchday.ValidateTacticsInt().success);
			next.competitiontype = (int)Competition.CompetitionType.CT_INTERNATIONAL;
			Matchday.TacticsValid banned = Matchday.ValidateTacticsInt();
			Assert.False(banned.success);
			Assert.Equal("tact-submit-inj-suspended-err", banned.reason);
			game.Competition.matchban[905] = 0;

			// An injury counts from its first day up to the day before the player is back, and only
			// for a starter.
			Injure(game, 915, new DateTime(2018, 6, 10), new DateTime(2018, 6, 20));
			Assert.True(Matchday.ValidateTacticsInt().success);
			Injure(game, 903, new DateTime(2018, 6, 16, 10, 0, 0), new DateTime(2018, 6, 19));
			Matchday.TacticsValid injured = Matchday.ValidateTacticsInt();
			Assert.False(injured.success);
			Assert.Equal("tact-submit-inj-suspended-err", injured.reason);
			Assert.Equal("You have injured or suspended players in your line-up.", Translation.GetText(injured.reason));
			game.g_injuredPlayers.InjuryEnd[903][0] = game.CurrentDate;
			Assert.True(Matchday.ValidateTacticsInt().success);
		});
	}

	static void Injure(InternationalGame game, int playerID, DateTime start, DateTime end)
	{
		game.g_injuredPlayers.InjuryStart[playerID] = new ListDate { List = { start } };
		game.g_injuredPlayers.InjuryEnd[playerID] = new ListDate { List = { end } };
		game.g_injuredPlayers.InjuryType[playerID] = new ListInt { List = { 1 } };
	}
}

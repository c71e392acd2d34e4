/*
 * Holds a managed national side's tournament state: lineup, tactics, set-piece roles, stored
 * copies of each, training, shortlist and messages. Init fills it from the shared international
 * game. It finds the club's cup group and builds player status entries, marking the first 23
 * players as first team. It then borrows the team object at index 0 of g_tm to pick a formation,
 * lineup and tactics, and copies the results here.
 */
using System;
using System.Collections.Generic;

public class ManagedClubInter
{
	public int ClubID;
	/// <summary>
	/// Player IDs for the 23 matchday slots, filled from the picked team's lineup in Init.
	/// </summary>
	public int[] Lineup = new int[23];
	public int[] outfieldPlayers = new int[11];
	public int AssociationID;
	public int FormationID;
	public int TacklingStyle = 3;
	public int Mentality = 3;
	public int PassingStyleID = 2;
	public int AttackingStyle = 1;
	public int TempoID = 2;
	public int PressingID = 2;
	public InterCupGroup Group;
	public Dictionary<int, int> TrainingSession = new Dictionary<int, int>();
	public int Attendance;
	public Dictionary<int, PlayerShortlist> PlayerShortlist = new Dictionary<int, PlayerShortlist>();
	public int MatchdayType = 1;
	public int[] FormationIDStore;
	public int[] PlyrInst = new int[23];
	public int[] LineupStore = new int[23];
	public int[] PlyrInstStore = new int[23];
	public int[] TacklingStyleStore;
	public int[] MentalityStore;
	public int[] PassingStyleIDStore;
	public int[] AttackingStyleStore;
	public int[] TempoIDStore;
	public int[] PressingIDStore;
	public bool CounterAttack;
	public bool[] CounterAttackStore;
	public bool MenBehindBall;
	public bool[] MenBehindBallStore;
	public bool TightMarking;
	public bool[] TightMarkingStore;
	public bool PlayOffside;
	public bool[] PlayOffsideStore;
	public bool UsePlaymaker;
	public bool[] UsePlaymakerStore;
	public bool UseTargetMan;
	public bool[] UseTargetManStore;
	public int CaptainID;
	public int Captain;
	public int[] CaptainStore;
	public int PenaltyTakerID;
	public int PenaltyTaker;
	public int[] PenaltyTakerStore;
	public int DeadballTakerID;
	public int DeadballTaker;
	public int DeadballTakerStore;
	public int CornerTakerID;
	public int CornerTaker;
	public int CornerTakerStore;
	public int PlaymakerID;
	public int Playmaker;
	public int PlaymakerStore;
	public int TargetManID;
	public int TargetMan;
	public int TargetManStore;
	public List<Message> messages = new List<Message>();
	public Dictionary<int, PlayerStatusInfo> PlayerStatus;
	public int TacticsSquadView;
	public bool AssociationUpToDate;
	public int FacilityScore;
	public int StartWages;
	public int LatestCupRoundDrawn;
	public DateTime LatestFirstFixtureDate;
	public DateTime LatestSeasonStartDate;
	public DateTime LatestFixturePlayedDate;

	public void Init(int clubID)
	{
		// The order of this list decides each player's status numbering and who is flagged as
		// first team below.
		List<int> playersNonStatic = InternationalGame.Instance.g_ClubPlayer[clubID].GetPlayersNonStatic();
		TeamInter zero = InternationalGame.Instance.g_tm[0];
		this.ClubID = clubID;
		this.AssociationID = clubID;
		// Every group is scanned without stopping, so if the club appears twice the last group
		// wins, and if it appears in none Group keeps its earlier value.
		foreach (InterCupGroup ct in InternationalGame.Instance.Competition.groups)
		{
			foreach (int j in ct.clubid)
			{
				if (j == this.ClubID)
				{
					this.Group = ct;
				}
			}
		}
		// A new dictionary is built on each call, so status entries from an earlier Init are
		// dropped.
		this.PlayerStatus = new Dictionary<int, PlayerStatusInfo>();
		int i;
		for (i = 0; i < playersNonStatic.Count; i++)
		{
			PlayerStatusInfo.InitInter(this.PlayerStatus, playersNonStatic[i], i + 1);
		}
		for (i = 0; i < playersNonStatic.Count; i++)
		{
			// Only the first 23 players in list order are flagged; in a 30-player squad the last 7
			// keep their default flag.
			if (i < 23)
			{
				this.PlayerStatus[playersNonStatic[i]].firstTeam = true;
			}
		}
		this.FormationID = zero.PickFormation(clubID);
		// zero is shared, so its club and aim are set before picking, and its results are copied
		// out straight after.
		zero.clubid = clubID;
		zero.aim = 1;
		zero.PickTeam(this.FormationID, InternationalGame.Instance.CurrentDate, 0, -1, -1);
		zero.PickTactics(0, false, InternationalGame.Instance.CurrentDate);
		for (i = 0; i < 23; i++)
		{
			this.Lineup[i] = zero.lineup[i];
		}
		// Only the first 11 instruction slots are reset; slots 11 to 22 keep their earlier values.
		for (i = 0; i < 11; i++)
		{
			this.PlyrInst[i] = 0;
		}
		this.TacklingStyle = zero.tacklingstyle;
		this.Mentality = zero.mentality;
		this.PassingStyleID = zero.passingstyleid;
		this.AttackingStyle = zero.attackingstyle;
		this.TempoID = zero.tempoid;
		this.PressingID = zero.pressingid;
		this.CounterAttack = zero.counterattack;
		this.MenBehindBall = zero.menbehindball;
		this.TightMarking = zero.tightmarking;
		this.PlayOffside = zero.playoffside;
		this.UsePlaymaker = zero.useplaymaker;
		this.UseTargetMan = zero.usetargetman;
		this.Captain = zero.captain;
		this.PenaltyTaker = zero.penaltytaker;
		this.DeadballTaker = zero.deadballtaker;
		this.CornerTaker = zero.cornertaker;
		this.Playmaker = zero.playmaker;
		this.TargetMan = zero.targetman;
		// Role fields hold lineup slot indices, so Captain 3 gives CaptainID the player ID in
		// Lineup[3]; this needs the lineup copy above.
		this.CaptainID = this.Lineup[this.Captain];
		this.PenaltyTakerID = this.Lineup[this.PenaltyTaker];
		this.DeadballTakerID = this.Lineup[this.DeadballTaker];
		this.CornerTakerID = this.Lineup[this.CornerTaker];
		this.PlaymakerID = this.Lineup[this.Playmaker];
		this.TargetManID = this.Lineup[this.TargetMan];
	}
}

using System;
using System.Collections.Generic;

/// <summary>
/// A club managed by a user in the club career: its money, economy, tactics, set-piece takers,
/// squad status, shortlist, training and inbox. The role fields (Captain, PenaltyTaker...) are
/// slots of Lineup and the matching ...ID fields the players in them. Saved field by field by
/// ES2UserType_ManagedClub.
/// </summary>
public class ManagedClub
{
	public int ClubID;
	public int AssociationID;

	// Money
	public double StartBalance;
	public double Balance;
	public List<BalanceSheet> BalanceSheet = new List<BalanceSheet>() { new BalanceSheet() };
	public int CurrentBalanceSheet;
	public int TicketPrice;
	public int TvMoney;
	public int Attendance;
	public int StartWages;
	public LeagueEconomy LeagueEconomy = new LeagueEconomy();

	// Team
	public int[] Lineup = new int[23];
	public int[] PlyrInst = new int[23];
	public int FormationID;
	public int TacklingStyle = 3;
	public int Mentality = 3;
	public int PassingStyleID = 2;
	public int AttackingStyle = 1;
	public int TempoID = 2;
	public int PressingID = 2;
	public bool CounterAttack;
	public bool MenBehindBall;
	public bool TightMarking;
	public bool PlayOffside;
	public bool UsePlaymaker;
	public bool UseTargetMan;
	public int CaptainID;
	public int Captain;
	public int PenaltyTakerID;
	public int PenaltyTaker;
	public int DeadballTakerID;
	public int DeadballTaker;
	public int CornerTakerID;
	public int CornerTaker;
	public int PlaymakerID;
	public int Playmaker;
	public int TargetManID;
	public int TargetMan;
	public Dictionary<int, PlayerStatusInfo> PlayerStatus = new Dictionary<int, PlayerStatusInfo>();
	public int TacticsSquadView;
	public int MatchdayType = 1;

	// Season and staff
	public bool sacked;
	public bool ScoutKeepersWarned;
	public bool ScoutDefendersWarned;
	public bool ScoutMidfieldersWarned;
	public bool ScoutForwardsWarned;
	public int LatestCupRoundDrawn;
	public DateTime LatestFirstFixtureDate;
	public DateTime LatestSeasonStartDate;
	public DateTime LatestFixturePlayedDate;
	public Dictionary<int, int> TrainingSession = new Dictionary<int, int>();
	public Dictionary<int, PlayerShortlist> PlayerShortlist = new Dictionary<int, PlayerShortlist>();
	public bool AssociationUpToDate;
	public int FacilityScore;

	public List<Message> messages = new List<Message>();
}

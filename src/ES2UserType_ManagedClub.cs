/*
 * Saves a ManagedClub in one fixed sequence: balances and balance sheets, league economy, lineup
 * and instructions, scout warnings and key dates, tactics settings, set-piece and role
 * assignments, per-player status, training and shortlist tables, and finally the message list.
 * Unlike League or LoanBid, there is no version check, so the layout is the same for every save
 * and Read must consume the fields in exactly Write's order. The object-returning Read builds a
 * new ManagedClub and fills it through the two-argument Read.
 */
using System;

public class ES2UserType_ManagedClub : ES2Type
{
	public ES2UserType_ManagedClub() : base(typeof(ManagedClub)){}
	public override void Write(object obj, ES2Writer writer)
	{
		ManagedClub data = (ManagedClub)obj;
        writer.Write<int> (data.ClubID);
		writer.Write<int> (data.AssociationID);
		// StartBalance and Balance are the only doubles, so reading either with Read<int> would
		// misalign everything after it.
		writer.Write<double> (data.StartBalance);
		writer.Write<double> (data.Balance);
		// BalanceSheet is a collection written in one call; Read restores it with ReadList, and
		// must do so before the int fields that follow.
		writer.Write<BalanceSheet> (data.BalanceSheet);
		writer.Write<int> (data.CurrentBalanceSheet);
		writer.Write<int> (data.TicketPrice);
		writer.Write<int> (data.TvMoney);
		writer.Write<int> (data.Attendance);
		writer.Write<int> (data.StartWages);
		writer.Write<LeagueEconomy> (data.LeagueEconomy);
		// Lineup and PlyrInst are int arrays, loaded with ReadArray.
		writer.Write<int> (data.Lineup);
		writer.Write<int> (data.PlyrInst);
		writer.Write<bool> (data.sacked);
    	writer.Write<bool> (data.ScoutKeepersWarned);
    	writer.Write<bool> (data.ScoutDefendersWarned);
    	writer.Write<bool> (data.ScoutMidfieldersWarned);
    	writer.Write<bool> (data.ScoutForwardsWarned);
    	writer.Write<int> (data.LatestCupRoundDrawn);
        // The three dates are read back in this same order: first fixture, season start, last
        // fixture played.
        writer.Write<DateTime>(data.LatestFirstFixtureDate);
        writer.Write<DateTime>(data.LatestSeasonStartDate);
        writer.Write<DateTime>(data.LatestFixturePlayedDate);

        writer.Write<int>(data.FormationID);
        writer.Write<int>(data.TacklingStyle);
        writer.Write<int>(data.Mentality);
        writer.Write<int> (data.PassingStyleID);
        writer.Write<int> (data.AttackingStyle);

        writer.Write<int> (data.TempoID);
        writer.Write<int> (data.PressingID);
        writer.Write<bool> (data.CounterAttack);
    	writer.Write<bool> (data.MenBehindBall);
    	writer.Write<bool> (data.TightMarking);
	    writer.Write<bool> (data.PlayOffside);
	    writer.Write<bool> (data.UsePlaymaker);
	    writer.Write<bool> (data.UseTargetMan);
	    // Each role is saved as two ints, the ID field first and the plain field second. Swapping
	    // a pair here without swapping it in Read would exchange their values on load.
	    writer.Write<int> (data.CaptainID);
	    writer.Write<int> (data.Captain);
	    writer.Write<int> (data.PenaltyTakerID);
	    writer.Write<int> (data.PenaltyTaker);
	    writer.Write<int> (data.DeadballTakerID);
	    writer.Write<int> (data.DeadballTaker);
	    writer.Write<int> (data.CornerTakerID);
	    writer.Write<int> (data.CornerTaker);
	    writer.Write<int> (data.PlaymakerID);
	    writer.Write<int> (data.Playmaker);
	    writer.Write<int> (data.TargetManID);
	    writer.Write<int> (data.TargetMan);
        // PlayerStatus, TrainingSession and PlayerShortlist are int-keyed dictionaries with
        // TacticsSquadView between the first two, so the read side interleaves ReadDictionary and
        // Read<int> in the same way.
        writer.Write<int, PlayerStatusInfo>(data.PlayerStatus);
        writer.Write<int>(data.TacticsSquadView);
        writer.Write<int, int>(data.TrainingSession);
        writer.Write<int, PlayerShortlist>(data.PlayerShortlist);
        writer.Write<int>(data.MatchdayType);
        writer.Write<bool>(data.AssociationUpToDate);

        writer.Write<int>(data.FacilityScore);

        // messages is the last value in the record, and Read restores it with ReadList.
        writer.Write<Message>(data.messages);
	}

	public override object Read(ES2Reader reader)
	{
		ManagedClub data = new ManagedClub();
		Read(reader, data);
		return data;
	}

	public override void Read(ES2Reader reader, object c)
	{
		ManagedClub data = (ManagedClub)c;
        data.ClubID = reader.Read<int>();
        data.AssociationID = reader.Read<int>();
        data.StartBalance = reader.Read<double>();
        data.Balance = reader.Read<double>();
        data.BalanceSheet = reader.ReadList<BalanceSheet>();
        
        data.CurrentBalanceSheet = reader.Read<int>();
        data.TicketPrice = reader.Read<int>();
        data.TvMoney = reader.Read<int>();
        data.Attendance = reader.Read<int>();
        data.StartWages = reader.Read<int>();
        data.LeagueEconomy = reader.Read<LeagueEconomy>();
        data.Lineup = reader.ReadArray<int>();

		data.PlyrInst = reader.ReadArray<int>();

        data.sacked = reader.Read<bool>();
        data.ScoutKeepersWarned = reader.Read<bool>();
        data.ScoutDefendersWarned = reader.Read<bool>();
        data.ScoutMidfieldersWarned = reader.Read<bool>();
        data.ScoutForwardsWarned = reader.Read<bool>();
        data.LatestCupRoundDrawn = reader.Read<int>();

        data.LatestFirstFixtureDate = reader.Read<DateTime>();
        data.LatestSeasonStartDate = reader.Read<DateTime>();
        data.LatestFixturePlayedDate = reader.Read<DateTime>();

        data.FormationID = reader.Read<int>(); 
        data.TacklingStyle = reader.Read<int>(); 
        data.Mentality = reader.Read<int>(); 
        data.PassingStyleID = reader.Read<int>();
        data.AttackingStyle = reader.Read<int>();

        data.TempoID = reader.Read<int>();
        data.PressingID = reader.Read<int>();
        data.CounterAttack = reader.Read<bool>();
        data.MenBehindBall = reader.Read<bool>();
        data.TightMarking = reader.Read<bool>();
        data.PlayOffside = reader.Read<bool>();
        data.UsePlaymaker = reader.Read<bool>();
        data.UseTargetMan = reader.Read<bool>();

        data.CaptainID = reader.Read<int>();
        data.Captain = reader.Read<int>();
        data.PenaltyTakerID = reader.Read<int>();
        data.PenaltyTaker = reader.Read<int>();
        data.DeadballTakerID = reader.Read<int>();
        data.DeadballTaker = reader.Read<int>();
        data.CornerTakerID = reader.Read<int>();
        data.CornerTaker = reader.Read<int>();
        data.PlaymakerID = reader.Read<int>();
        data.Playmaker = reader.Read<int>();
        data.TargetManID = reader.Read<int>();
        data.TargetMan = reader.Read<int>();

        data.PlayerStatus = reader.ReadDictionary<int, PlayerStatusInfo>();
        data.TacticsSquadView = reader.Read<int>();
        data.TrainingSession = reader.ReadDictionary<int, int> ();

        data.PlayerShortlist = reader.ReadDictionary<int, PlayerShortlist>();
        data.MatchdayType = reader.Read<int>();

        data.AssociationUpToDate = reader.Read<bool>();

        data.FacilityScore = reader.Read<int>();

        data.messages = reader.ReadList<Message>();
    }
}

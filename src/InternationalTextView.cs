/// <summary>
/// The international game's news events, as the message types InternationalMessages.Add takes.
/// </summary>
public class InternationalTextView
{
	public static class IntType
	{
		public const int WELCOME_MESSAGE = (int)InternationalMessageType.N_MANAGER_INTRO;
		public const int COUNTDOWNMSG = (int)InternationalMessageType.N_DEADLINE_APPROACHING;
		public const int DEADLINE_DAY = (int)InternationalMessageType.N_DEADLINE_REACHED;
		public const int DEADLINE_DAY_PASSED = (int)InternationalMessageType.N_DEADLINE_PASSED;
		public const int IN_MATCH_INJURY = (int)InternationalMessageType.N_PLAYER_INJURED;
		// An upset result.
		public const int SURPRISE_RESULT = (int)InternationalMessageType.N_TEAM_SHOCK_RESULT;
		// Two top sides, one winning big: the winner becomes a favourite.
		public const int CLASH_OF_THE_TIGANTS_IN_COMP = (int)InternationalMessageType.N_UPCOMING_FAVOURITES;
		// A top side knocked out of the cup.
		public const int CLASH_OF_THE_TIGANTS_IN_CUP = (int)InternationalMessageType.N_ELIMINATED_FROM_COMP;
		public const int GROUP_ADVANCEMENT = (int)InternationalMessageType.N_END_GROUP_STAGE;
		public const int GROUP_OUTCOME = (int)InternationalMessageType.N_TEAM_FINISH_GROUP;
		public const int CLUBSOUT_R1 = (int)InternationalMessageType.N_END_LAST16;
		public const int CLUBSOUT_R2 = (int)InternationalMessageType.N_END_QUARTERS;
		public const int CLUBSOUT_R3 = (int)InternationalMessageType.N_END_SEMIS;
		public const int TOP_GOALS = (int)InternationalMessageType.N_LEADING_GOALSCORER;
		public const int TOP_CLEANSHEETS = (int)InternationalMessageType.N_LEADING_CS;
		public const int TOP_ASSISTS = (int)InternationalMessageType.N_LEADING_ASSISTER;
		public const int MOM = (int)InternationalMessageType.N_PLAYER_OF_MONTH;
	}
}

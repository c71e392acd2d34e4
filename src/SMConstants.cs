/// <summary>
/// Constants of the live match engine's state machine, as the match controller reads them from
/// cMatch.engineState.
/// </summary>
public class SMConstants
{
	public enum MatchStateMachine
	{
		SHOOTOUT = cMatch.STATE_SHOOTOUT,
		SHOOTOUT_LOOP = cMatch.STATE_SHOOTOUT_LOOP
	}
}

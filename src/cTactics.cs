/// <summary>
/// A team's tactics in a live match. lineUp is indexed by the team sheet's 1-based player index and
/// holds the lineup slot that player fills: 1 to 11 are on the pitch (slot 1 in goal, slot k at
/// formation position k - 1), 12 up the bench. pending marks changes the engine has not been
/// given yet (TacticsMatchScreen sets it).
/// </summary>
public class cTactics
{
	public cInstructions inst = new cInstructions();
	public int[] lineUp = new int[0];
	public bool pending;

	public cTactics copy()
	{
		cTactics t = new cTactics();
		t.inst.copy(inst);
		t.lineUp = (int[])lineUp.Clone();
		return t;
	}
}

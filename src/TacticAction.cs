/// <summary>
/// The tactics the AI settles on for a side, worked out by TeamInter and copied from here into
/// the team: styles, team instructions, set-piece takers (lineup slots), the slot order of the
/// players (plyix: who plays in each slot) and their individual instructions.
/// </summary>
public class TacticAction
{
	public int formationid;
	public int tacklingstyle = 3;
	public int mentality = 3;
	public int passingstyleid = 2;
	public int attackingstyle = 1;
	public int tempoid = 2;
	public int pressingid = 2;

	public bool counterattack;
	public bool menbehindball;
	public bool tightmarking;
	public bool playoffside;
	public bool useplaymaker;
	public bool usetargetman;

	public int captain;
	public int penaltytaker;
	public int deadballtaker;
	public int cornertaker;
	public int playmaker;
	public int targetman;

	public int[] plyix;
	public int[] plyrinst;

	public TacticAction() : this(23)
	{
	}

	/// <summary>
	/// Room for numPlayers slots, each holding its own player at first.
	/// </summary>
	public TacticAction(int numPlayers)
	{
		plyix = new int[numPlayers];
		plyrinst = new int[numPlayers];
		for (int i = 0; i < numPlayers; i++)
		{
			plyix[i] = i;
		}
	}
}

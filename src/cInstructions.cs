using System.Linq;

/// <summary>
/// A team's match instructions as the live match engine reads them. Player roles (captain, set
/// piece takers, playmaker, target man) are 1-based lineup slots, and plyrinst is indexed by slot
/// as well (slot 0 unused). Style values are the keys of the Tactics style tables (from 1 up).
/// </summary>
public class cInstructions
{
	public int attackingstyle;
	public int captain;
	public int cornertaker;
	public bool counterattack;
	public int deadballtaker;
	public int formationid;
	public bool menbehindball;
	public int mentality;
	public int passingstyleid;
	public int penaltytaker;
	public int playmaker;
	public bool playoffside;
	public int pressingid;
	public int tacklingstyle;
	public int targetman;
	public int tempoid;
	public bool tightmarking;
	public bool useplaymaker;
	public bool usetargetman;
	public int[] plyrinst = new int[0];

	/// <summary>
	/// Makes this a copy of other, with its own plyrinst array.
	/// </summary>
	public void copy(cInstructions other)
	{
		attackingstyle = other.attackingstyle;
		captain = other.captain;
		cornertaker = other.cornertaker;
		counterattack = other.counterattack;
		deadballtaker = other.deadballtaker;
		formationid = other.formationid;
		menbehindball = other.menbehindball;
		mentality = other.mentality;
		passingstyleid = other.passingstyleid;
		penaltytaker = other.penaltytaker;
		playmaker = other.playmaker;
		playoffside = other.playoffside;
		pressingid = other.pressingid;
		tacklingstyle = other.tacklingstyle;
		targetman = other.targetman;
		tempoid = other.tempoid;
		tightmarking = other.tightmarking;
		useplaymaker = other.useplaymaker;
		usetargetman = other.usetargetman;
		plyrinst = (int[])other.plyrinst.Clone();
	}

	/// <summary>
	/// True when every instruction, player instructions included, is the same as other's.
	/// </summary>
	public bool equal(cInstructions other)
	{
		return attackingstyle == other.attackingstyle && captain == other.captain && cornertaker == other.cornertaker
			&& counterattack == other.counterattack && deadballtaker == other.deadballtaker && formationid == other.formationid
			&& menbehindball == other.menbehindball && mentality == other.mentality && passingstyleid == other.passingstyleid
			&& penaltytaker == other.penaltytaker && playmaker == other.playmaker && playoffside == other.playoffside
			&& pressingid == other.pressingid && tacklingstyle == other.tacklingstyle && targetman == other.targetman
			&& tempoid == other.tempoid && tightmarking == other.tightmarking && useplaymaker == other.useplaymaker
			&& usetargetman == other.usetargetman && plyrinst.SequenceEqual(other.plyrinst);
	}
}

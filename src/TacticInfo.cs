/// <summary>
/// What has happened to a side so far in the match the AI reacts to: its formation, mentality,
/// slot order (plyix) and player instructions, and the players who went off through substitution,
/// injury or a red card (with the minute), plus the red cards of the opponent.
/// </summary>
public class TacticInfo
{
	/// <summary>
	/// A player leaving the match: plyoff is his slot, time the minute.
	/// </summary>
	public class PlayerOff
	{
		public int plyoff;
		public int time;
	}

	public int formationid;
	public int mentality = 3;
	public int[] plyix = new int[23];
	public int[] plyrinst = new int[23];

	public int numsubsmade;
	public PlayerOff[] subsmade = NewList(5);
	public int numinj;
	public PlayerOff[] injinfo = NewList(11);
	public int numreds;
	public PlayerOff[] redinfo = NewList(11);
	public int numreds_opp;

	public TacticInfo()
	{
		for (int i = 0; i < plyix.Length; i++)
		{
			plyix[i] = i;
		}
	}

	static PlayerOff[] NewList(int size)
	{
		PlayerOff[] list = new PlayerOff[size];
		for (int i = 0; i < size; i++)
		{
			list[i] = new PlayerOff();
		}
		return list;
	}
}

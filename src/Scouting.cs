/// <summary>
/// The club career's scouting. Its assignments are not part of this port, so there are never
/// unread reports to flag.
/// </summary>
public class Scouting
{
	public static int GetNumScoutingBlobs()
	{
		return 0;
	}
}

/// <summary>
/// The club career's youth academy. Its intakes are not part of this port, so there are never
/// new youth players to flag.
/// </summary>
public class YouthAcademy
{
	public static int GetNumUnviewedYouthPlayers()
	{
		return 0;
	}
}

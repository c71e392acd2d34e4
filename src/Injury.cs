/// <summary>
/// An injury suffered in a fixture: the player, the match minute, the injury type (an id of
/// InjuriesData) and the number of days he is out.
/// </summary>
public class Injury : GameEvent
{
	public int type;
	public int length;
}

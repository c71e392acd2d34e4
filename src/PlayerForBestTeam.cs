/// <summary>
/// A player picked for a team of the tournament: his preferred position, the slot he fills
/// (posString, such as "def_left-left"), his average performance and his team.
/// </summary>
public class PlayerForBestTeam
{
	public int playerID;
	public int playerPosition;
	public string posString = string.Empty;
	public float playerAvg;
	public int clubID;
}

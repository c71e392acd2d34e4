/// <summary>
/// A best-player award (the tournament's best player, its best young player): who won it, for
/// which team and competition, and his average match performance.
/// </summary>
public class BestPlayer
{
	public int playerID;
	public int clubID;
	public int averagePoints;
	public string leagueName = string.Empty;
}

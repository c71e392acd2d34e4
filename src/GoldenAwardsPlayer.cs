/// <summary>
/// A golden boot or golden glove award: the winner, his name, the competition and the goals or
/// clean sheets that won it.
/// </summary>
public class GoldenAwardsPlayer
{
	public int playerID;
	public string playerName = string.Empty;
	public string compName = string.Empty;
	public int totalGoals;
	public int totalCleanSheets;
}

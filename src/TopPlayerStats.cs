/// <summary>
/// The competition's leading players: top scorer, most clean sheets, most assists and most man of
/// the match awards, each with his count.
/// </summary>
public class TopPlayerStats
{
	public int TopScorerID;
	public int goalsAmount;
	public int TopCleanSheetsID;
	public int numberOfCleanSheets;
	public int TopAssistsID;
	public int numberOfAssists;
	public int MomID;
	public int numberOfMoMAwards;
}

using System.Collections.Generic;

/// <summary>
/// A league of the club career's database (Game.g_LeagueData, keyed by league ID): its country
/// (AssociationID), division, season and transfer windows, promotion and relegation, member clubs
/// and honours. The international tournament ships no leagues, so the table starts empty.
/// </summary>
public class LeagueData
{
	public short LeagueID;
	public string Name;
	public bool SpecialChars;
	public string PhotoFilename;
	public short BaseImgURLType;
	public short AssociationID;
	public short Division;
	public short NumPromoted;
	public short NumRelegated;
	public short NumRounds;
	public short NumTeams;
	public short SeasonOneStart;
	public short SeasonOneEnd;
	public short SeasonOneBreak;
	public short SeasonOneBreakLength;
	public short SeasonTwoStart;
	public short SeasonTwoEnd;
	public short SeasonTwoBreak;
	public short SeasonTwoBreakLength;
	public short BeginTransferMonth;
	public short BeginTransferDay;
	public short EndTransferMonth;
	public short EndTransferDay;
	public List<short> ClubIDs = new List<short>();
	public Dictionary<short, short> Honours = new Dictionary<short, short>();

	public static string GetName(int leagueID)
	{
		LeagueData data;
		if (Game.instance.g_LeagueData.TryGetValue(leagueID, out data))
		{
			return data.Name;
		}
		return string.Empty;
	}
}

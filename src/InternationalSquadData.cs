using System.Collections.Generic;

/// <summary>
/// The players each country has named for its squad before the tournament, by country code and
/// player data ID (PlayerData.PlayerDataID). InternationalGame.PopulateStaticData puts them in the
/// squads first and tops each squad up to 23 from the country's pool. Game.LoadDatabase fills it
/// from the data files.
/// </summary>
public static class InternationalSquadData
{
	public static Dictionary<string, int[]> internationalSquad = new Dictionary<string, int[]>();
}

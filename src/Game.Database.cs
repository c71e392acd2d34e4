using System;
using System.Collections.Generic;
using System.Globalization;
using UnityEngine;

/// <summary>
/// The game's database: the countries of the international cup, and 20 more whose national teams
/// only meet the cup's teams in friendlies; the national teams, stadiums and players, and the
/// squads the cup's countries have named, read from the text files under
/// Resources/Database (comma separated, a header line naming the columns). The club career's
/// tables (clubs, leagues, club squads) have no data here and start empty.
/// </summary>
public partial class Game
{
	public Dictionary<int, CountryData> g_CountryData = new Dictionary<int, CountryData>();
	public Dictionary<int, PlayerData> g_PlayerData = new Dictionary<int, PlayerData>();
	public Dictionary<int, StadiumData> g_StadiumData = new Dictionary<int, StadiumData>();
	public Dictionary<int, InternationalClub> g_InternationalTeamData = new Dictionary<int, InternationalClub>();
	public Dictionary<int, Club> g_ClubData = new Dictionary<int, Club>();
	public Dictionary<int, LeagueData> g_LeagueData = new Dictionary<int, LeagueData>();
	public Dictionary<int, ClubPlayer> g_ClubPlayer = new Dictionary<int, ClubPlayer>();
	// The player ID the next new player gets: one past the highest in g_PlayerData.
	public int g_PlayerData_NextPlayerID = 1;

	/// <summary>
	/// The player ID of the player with this player data ID, or 0 when there is none.
	/// </summary>
	public int playerDataIDToIndex(int playerDataID)
	{
		foreach (KeyValuePair<int, PlayerData> kvp in g_PlayerData)
		{
			if (kvp.Value.PlayerDataID == playerDataID)
			{
				return kvp.Key;
			}
		}
		return 0;
	}

	public void LoadDatabase()
	{
		g_CountryData = new Dictionary<int, CountryData>();
		foreach (string[] row in ReadTable("countries"))
		{
			CountryData country = new CountryData();
			country.CountryDataID = short.Parse(row[0]);
			country.Code = row[1];
			country.Name = row[2];
			country.Nationality = row[3];
			country.Continent = short.Parse(row[4]);
			country.Popular = row[5] == "1";
			g_CountryData.Add(country.CountryDataID, country);
		}

		g_StadiumData = new Dictionary<int, StadiumData>();
		foreach (string[] row in ReadTable("stadiums"))
		{
			StadiumData stadium = new StadiumData();
			stadium.StadiumDataID = short.Parse(row[0]);
			stadium.Name = row[1];
			stadium.Capacity = int.Parse(row[2]);
			stadium.Venue = row[3] == "1";
			g_StadiumData.Add(stadium.StadiumDataID, stadium);
		}

		// A national team is named after its country, whose colour is its home shirt's.
		g_InternationalTeamData = new Dictionary<int, InternationalClub>();
		foreach (string[] row in ReadTable("teams"))
		{
			int countryID = int.Parse(row[0]);
			InternationalClub team = new InternationalClub();
			team.Name = g_CountryData[countryID].Name;
			team.HomeColour1 = row[1];
			team.HomeColour2 = row[2];
			team.AwayColour1 = row[3];
			team.AwayColour2 = row[4];
			team.KitID = short.Parse(row[5]);
			team.AwayKitID = short.Parse(row[6]);
			team.HomeStadiumDataID = short.Parse(row[7]);
			team.StadiumDataID = team.HomeStadiumDataID;
			team.TeamFormation = short.Parse(row[8]);
			g_InternationalTeamData.Add(countryID, team);
			g_CountryData[countryID].HomeColour1 = team.HomeColour1;
		}

		g_PlayerData = new Dictionary<int, PlayerData>();
		g_PlayerData_NextPlayerID = 1;
		foreach (string[] row in ReadTable("players"))
		{
			int playerID = int.Parse(row[0]);
			PlayerData player = new PlayerData();
			player.PlayerDataID = int.Parse(row[1]);
			player.CountryDataID = short.Parse(row[2]);
			player.Forename = row[3];
			player.Surname = row[4];
			player.DateOfBirth = DateTime.ParseExact(row[5], "yyyyMMdd", CultureInfo.InvariantCulture);
			player.Position = int.Parse(row[6]);
			player.PreferredPosition = int.Parse(row[7]);
			player.Rating = short.Parse(row[8]);
			player.Potential = short.Parse(row[9]);
			player.Foot = int.Parse(row[10]);
			player.Height = short.Parse(row[11]);
			player.Weight = short.Parse(row[12]);
			player.Indecline = row[13] == "1";
			player.PhotoFileName = player.PlayerDataID + ".png";
			g_PlayerData.Add(playerID, player);
			g_PlayerData_NextPlayerID = Math.Max(g_PlayerData_NextPlayerID, playerID + 1);
		}

		InternationalSquadData.internationalSquad = new Dictionary<string, int[]>();
		foreach (string[] row in ReadTable("squads"))
		{
			InternationalSquadData.internationalSquad.Add(row[0], Array.ConvertAll(row[1].Split(' '), int.Parse));
		}

		g_ClubData = new Dictionary<int, Club>();
		g_LeagueData = new Dictionary<int, LeagueData>();
		g_ClubPlayer = new Dictionary<int, ClubPlayer>();
	}

	// The rows of Resources/Database/name, each split at its commas, without the header line.
	private static List<string[]> ReadTable(string name)
	{
		List<string[]> rows = new List<string[]>();
		string[] lines = Resources.Load<TextAsset>("Database/" + name).text.Split('\n');
		for (int i = 1; i < lines.Length; i++)
		{
			string line = lines[i].TrimEnd('\r');
			if (line.Length > 0)
			{
				rows.Add(line.Split(','));
			}
		}
		return rows;
	}
}

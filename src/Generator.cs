using System;

/// <summary>
/// Makes new players for the database.
/// </summary>
public static class Generator
{
	/// <summary>
	/// Respawns the player sourceID as a new player of the given age: a new player ID with his
	/// positions, ratings and build, born age years before respawnDate. A respawn for a national
	/// team (clubID a country) takes that nationality. The source is marked as respawned, so he is
	/// not reused. Returns the new player ID.
	/// </summary>
	public static int RespawnPlayer(int sourceID, DateTime respawnDate, int age, int clubID)
	{
		Game game = Game.instance;
		PlayerData source = game.g_PlayerData[sourceID];
		PlayerData player = new PlayerData();
		player.PlayerDataID = source.PlayerDataID;
		player.CountryDataID = game.g_CountryData.ContainsKey(clubID) ? (short)clubID : source.CountryDataID;
		player.Forename = source.Forename;
		player.Surname = source.Surname;
		player.DateOfBirth = respawnDate.AddYears(-age);
		player.Position = source.Position;
		player.PreferredPosition = source.PreferredPosition;
		player.Rating = source.Rating;
		player.Potential = source.Potential;
		player.Foot = source.Foot;
		player.Height = source.Height;
		player.Weight = source.Weight;
		player.PhotoFileName = source.PhotoFileName;
		player.RespawnDate = respawnDate;
		source.RespawnedAnotherPlayer = true;

		int playerID = game.g_PlayerData_NextPlayerID++;
		game.g_PlayerData[playerID] = player;
		return playerID;
	}
}

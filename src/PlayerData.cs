using System;
using System.Collections.Generic;

/// <summary>
/// A player of the database (Game.g_PlayerData, keyed by player ID): the fixed facts the data
/// files hold. The static getters take a player ID and answer 0, empty or false for an ID the
/// database does not hold, so scans over ID ranges (respawn candidates) can ask about any number.
/// Positions are 16 bits: 1 the keeper, then left/centre/right for defence (2, 4, 8), defensive
/// midfield (16, 32, 64), midfield (128, 256, 512), attacking midfield (1024, 2048, 4096) and
/// attack (8192, 16384, 32768).
/// </summary>
public class PlayerData
{
	// The database's own ID of the player, which the fixed squads (InternationalSquadData) name.
	public int PlayerDataID;
	public short CountryDataID;
	public string Forename;
	public string Surname;
	public DateTime DateOfBirth;
	// Every position bit he can play, and the one he prefers.
	public int Position;
	public int PreferredPosition;
	public short Rating;
	public short Potential;
	// 0 right, 1 left, 2 either.
	public int Foot;
	// Centimetres and kilograms.
	public short Height;
	public short Weight;
	// Past his best: his rating only falls from now on.
	public bool Indecline;
	public string PhotoFileName;
	// 1 marks a player left out of searches.
	public short Status;
	public bool OnLoan;
	// Set on a player made by a respawn (the date he was made), and on the player whose data a
	// respawn reused.
	public DateTime RespawnDate = DateTime.MinValue;
	public bool RespawnedAnotherPlayer;

	private static PlayerData Get(int playerID)
	{
		PlayerData data = null;
		if (Game.instance != null)
		{
			Game.instance.g_PlayerData.TryGetValue(playerID, out data);
		}
		return data;
	}

	public static bool PlayerExists(int playerID)
	{
		return Get(playerID) != null;
	}

	public static int GetPlayerDataID(int playerID)
	{
		PlayerData data = Get(playerID);
		return data == null ? 0 : data.PlayerDataID;
	}

	public static int GetCountryDataID(int playerID)
	{
		PlayerData data = Get(playerID);
		return data == null ? 0 : data.CountryDataID;
	}

	public static string GetForename(int playerID)
	{
		PlayerData data = Get(playerID);
		return data == null ? string.Empty : data.Forename;
	}

	public static string GetSurname(int playerID)
	{
		PlayerData data = Get(playerID);
		return data == null ? string.Empty : data.Surname;
	}

	public static DateTime GetDateOfBirth(int playerID)
	{
		PlayerData data = Get(playerID);
		return data == null ? DateTime.MinValue : data.DateOfBirth;
	}

	public static int GetPosition(int playerID)
	{
		PlayerData data = Get(playerID);
		return data == null ? 0 : data.Position;
	}

	public static int GetPreferredPosition(int playerID)
	{
		PlayerData data = Get(playerID);
		return data == null ? 0 : data.PreferredPosition;
	}

	public static bool IsGoalKeeper(int playerID)
	{
		return (GetPosition(playerID) & 1) != 0;
	}

	public static short GetRating(int playerID)
	{
		PlayerData data = Get(playerID);
		return data == null ? (short)0 : data.Rating;
	}

	public static int GetFoot(int playerID)
	{
		PlayerData data = Get(playerID);
		return data == null ? 0 : data.Foot;
	}

	public static int GetHeight(int playerID)
	{
		PlayerData data = Get(playerID);
		return data == null ? 0 : data.Height;
	}

	public static int GetWeight(int playerID)
	{
		PlayerData data = Get(playerID);
		return data == null ? 0 : data.Weight;
	}

	public static bool GetIndecline(int playerID)
	{
		PlayerData data = Get(playerID);
		return data != null && data.Indecline;
	}

	public static bool GetOnLoan(int playerID)
	{
		PlayerData data = Get(playerID);
		return data != null && data.OnLoan;
	}

	public static DateTime GetPlayerRespawnDate(int playerID)
	{
		PlayerData data = Get(playerID);
		return data == null ? DateTime.MinValue : data.RespawnDate;
	}

	public static bool HasRespawnedAnotherPlayer(int playerID)
	{
		PlayerData data = Get(playerID);
		return data != null && data.RespawnedAnotherPlayer;
	}
}

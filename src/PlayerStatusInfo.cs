using System;
using System.Collections.Generic;

/// <summary>
/// The state of one player of a managed squad that changes day by day: fitness (0-100), morale
/// (1-10), shirt number and whether he is in the first team.
/// </summary>
public class PlayerStatusInfo
{
	public bool firstTeam;
	public int fitness = 100;
	public int morale = 7;
	public int shirtNum;

	/// <summary>
	/// Gives an international squad player his status entry, unless he already has one. He starts
	/// with the fitness and morale he shows while outside the managed squad, so joining it changes
	/// neither, and with the given shirt number (0 for none).
	/// </summary>
	public static void InitInter(Dictionary<int, PlayerStatusInfo> playerStatus, int playerID, int shirtNum)
	{
		if (playerStatus.ContainsKey(playerID))
		{
			return;
		}
		PlayerStatusInfo status = new PlayerStatusInfo();
		status.shirtNum = shirtNum;
		status.fitness = InternationalPlayer.CalcFitness(playerID, DateTime.MinValue);
		status.morale = InternationalPlayer.CalcMorale(playerID, DateTime.MinValue);
		playerStatus.Add(playerID, status);
	}
}

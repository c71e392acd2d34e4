using UnityEngine;

/// <summary>What a squad list row shows: its player, his position bits, and where he stands.</summary>
public class PlayerRow : MonoBehaviour
{
	public int playerID;
	public int playerPosition;
	public bool firstTeam;
	public bool onLoan;
}

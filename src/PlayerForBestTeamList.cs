using System.Collections.Generic;

/// <summary>
/// The players a team of the tournament has in one position group, best first.
/// </summary>
public class PlayerForBestTeamList
{
	public List<PlayerForBestTeam> List = new List<PlayerForBestTeam>();

	public void Add(PlayerForBestTeam player)
	{
		List.Add(player);
	}

	public int Count()
	{
		return List.Count;
	}
}

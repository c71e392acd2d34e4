using UnityEngine;

/// <summary>
/// The club game's comparison of two players. The club game is not rebuilt here, so it only
/// keeps which players it compares.
/// </summary>
public class PlayerCompareScreen : MonoBehaviour
{
	public int firstPlayerID;
	public int secondPlayerID;

	public void DrawPlayerCompareScreen(int firstPlayerID, int secondPlayerID)
	{
		this.firstPlayerID = firstPlayerID;
		this.secondPlayerID = secondPlayerID;
	}
}

/// <summary>
/// What a manager gets for reaching a level: club points (the cash comes from
/// Helpers.GetManagerLevelCashReward).
/// </summary>
public class ManagerLevelReward
{
	public int ClubPoints;
}

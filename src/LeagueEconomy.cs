/// <summary>
/// The money figures of a league that a managed club's finances start from.
/// </summary>
public class LeagueEconomy
{
	public int AveTicketPrice;
	public int AveAttendace;
	public int WeeklyTVMoney;
	public int PrizeMoneyPot;
}

/// <summary>
/// One period of a managed club's accounts. Only income outside tickets, TV and prizes (rewards,
/// gifts) is booked in this port.
/// </summary>
public class BalanceSheet
{
	public double OtherIncome;
}

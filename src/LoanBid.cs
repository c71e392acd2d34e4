using System;

/// <summary>
/// A loan offer from one club to another for one player, with an optional contract.
/// </summary>
public class LoanBid
{
	public short clubidfrom;
	public short clubidto;
	public int playerid;
	public DateTime date;
	public int monthlyfee;
	public short processed;
	public short duration;
	public ContractInfo contract;
}

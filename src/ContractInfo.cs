/// <summary>
/// The contract that may come with a loan bid. The club career's contract terms are not part of
/// this port, so it holds nothing; a bid either has one or not.
/// </summary>
public class ContractInfo
{
}

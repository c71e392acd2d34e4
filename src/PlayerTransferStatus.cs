/// <summary>A player's standing on the transfer market, as the player search filters it.</summary>
public enum PlayerTransferStatus
{
	None,
	NotListed,
	TransferListed,
	LoanListed,
	Free
}

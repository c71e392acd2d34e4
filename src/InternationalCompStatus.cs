/// <summary>
/// Where the international competition stands. Saved as its int value, so the order is kept.
/// </summary>
public enum InternationalCompStatus
{
	NotInitialised,
	GroupStage,
	GroupStageComplete,
	AwaitingCupDraw,
	CupStage
}

/// <summary>
/// How much of a live match is shown: all of it, short highlights or extended highlights.
/// </summary>
public enum Highlight
{
	FULL_MATCH = 0,
	SHORT = 1,
	EXTENDED = 2
}

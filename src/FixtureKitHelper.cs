using UnityEngine;

/// <summary>
/// Picks the kits of a fixture from the clubs' hex colours: the home side wears its home kit, and
/// the away side its home kit unless that is too close to the home side's main colour, in which
/// case it wears its away kit.
/// </summary>
public class FixtureKitHelper
{
	// Colours whose RGB distance is below this look the same on the pitch.
	private const float CLASH_DISTANCE = 0.3f;

	public Color homeColour1;
	public Color homeColour2;
	public Color awayColour1;
	public Color awayColour2;

	public void SetFixtureKits(string homeColourA, string homeColourB, string awayHomeColourA, string awayHomeColourB, string awayAwayColourA, string awayAwayColourB)
	{
		homeColour1 = Helpers.HexToColour(homeColourA);
		homeColour2 = Helpers.HexToColour(homeColourB);
		awayColour1 = Helpers.HexToColour(awayHomeColourA);
		awayColour2 = Helpers.HexToColour(awayHomeColourB);

		if (Clash(homeColour1, awayColour1))
		{
			awayColour1 = Helpers.HexToColour(awayAwayColourA);
			awayColour2 = Helpers.HexToColour(awayAwayColourB);
		}
	}

	private static bool Clash(Color a, Color b)
	{
		float dr = a.r - b.r;
		float dg = a.g - b.g;
		float db = a.b - b.b;
		return Mathf.Sqrt(dr * dr + dg * dg + db * db) < CLASH_DISTANCE;
	}
}

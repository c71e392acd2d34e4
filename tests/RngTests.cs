/*
 * Checks that RNG repeats its values for the same seed and that GetRand returns both its lower and
 * upper bound.
 */
using Xunit;

public class RngTests
{
	[Fact]
	public void SameSeedGivesSameDraws()
	{
		RNG a = new RNG(42);
		RNG b = new RNG(42);
		for (int i = 0; i < 20; i++)
			Assert.Equal(a.GetRand(0, 100), b.GetRand(0, 100));
	}

	[Fact]
	public void GetRandIncludesBothBounds()
	{
		RNG rng = new RNG(7);
		bool sawMin = false, sawMax = false;
		for (int i = 0; i < 200; i++)
		{
			int r = rng.GetRand(1, 3);
			Assert.InRange(r, 1, 3);
			sawMin |= r == 1;
			sawMax |= r == 3;
		}
		Assert.True(sawMin && sawMax);
	}
}

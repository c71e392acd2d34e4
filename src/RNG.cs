/*
 * Wraps System.Random to draw inclusive integer ranges and scaled doubles, replacing the generator
 * after every draw with one seeded from the incremented m_seed.
 */
using System;

public class RNG 
{
	private Random rng;
	private int m_seed;

	public RNG()
	{
		rng = new Random (); 
	}

	public RNG(int seed)
	{
		m_seed = seed;
		rng = new Random (m_seed);
	}

	public int GetSeed()
	{
		return m_seed;
	}

	public void SetSeed(int seed)
	{
		m_seed = seed;
		rng = new Random (m_seed);
	}

	public int GetRand()
	{
		// MaxValue - 1 keeps the max + 1 in the two-argument overload within int range.
		return GetRand (Int32.MaxValue - 1);
	}

	public int GetRand(int max)
	{
		return GetRand (0, max);
	}

	public int GetRand(int min, int max)
	{
		int randResult = rng.Next (min, max + 1);

		rng = new Random (m_seed += 1);

		return randResult;
	}

	public double GetRand(double min, double max)
	{
		double randResult = rng.NextDouble () * (max - min) + min;

		rng = new Random (m_seed += 1);

		return randResult;
	}
}

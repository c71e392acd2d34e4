using System;
using System.Collections.Generic;

/// <summary>
/// Extension methods: epoch-second dates (the game's calendar is stored as UTC seconds since
/// 1 January 1970) and list shuffling.
/// </summary>
public static class Extensions
{
	private static readonly DateTime epoch = new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc);

	/// <summary>
	/// The date that many seconds after the epoch. The date it is called on is not read; callers
	/// write default(DateTime).FromEpochSeconds(s).
	/// </summary>
	public static DateTime FromEpochSeconds(this DateTime date, long seconds)
	{
		return epoch.AddSeconds(seconds);
	}

	/// <summary>Whole seconds from the epoch to date.</summary>
	public static int GetEpochSeconds(this DateTime date)
	{
		return (int)(date - epoch).TotalSeconds;
	}

	/// <summary>
	/// Shuffles the list in place with the game's random generator, so a seeded game shuffles the
	/// same way each time.
	/// </summary>
	public static void Shuffle<T>(this IList<T> list)
	{
		RNG random = Helpers.GetRandom();
		for (int i = list.Count - 1; i > 0; i--)
		{
			int j = random.GetRand(0, i);
			T value = list[i];
			list[i] = list[j];
			list[j] = value;
		}
	}
}

using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Works out players' attributes. The data files hold a rating and positions for each player, not
/// attributes, so they are derived: each attribute starts from the rating ((rating - 40) / 3, so
/// 70 gives 10 and 97 gives 19), is moved up or down by what the player's role needs (a keeper's
/// handling, a defender's tackling, a forward's finishing) and varies a little from player to
/// player. The variation is drawn from the game seed and the player, so a player keeps the same
/// attributes for the whole game. Results are kept until Player.InitPlayerProfiles clears them.
/// Ids 10 to 16 mean different things for keepers (see the name tables).
/// </summary>
public class Attributes
{
	public const int NUM_ATTRIBUTES = 28;

	static readonly string[] outfieldNames = new string[]
	{
		"aggression", "composure", "concentration", "bravery", "pace", "strength", "aerialAbility",
		"flair", "leadership", "teamwork", "marking", "tackling", "positioning", "creativity",
		"movement", "finishing", "dribbling", "longshots", "crossing", "control", "longPassing",
		"passing", "corners", "freekicks", "penalties", "stamina", "agility", "workRate"
	};

	static readonly string[] keeperNames = new string[]
	{
		"aggression", "composure", "concentration", "bravery", "pace", "strength", "aerialAbility",
		"flair", "leadership", "teamwork", "commandOfArea", "distribution", "handling", "oneOnOnes",
		"shotStopping", "positioning", "savingPenalties", "longshots", "crossing", "control", "longPassing",
		"passing", "corners", "freekicks", "penalties", "stamina", "agility", "workRate"
	};

	// How far each attribute sits above or below the rating's level for a keeper, a defender, a
	// midfielder and a forward.
	static readonly int[][] roleOffsets = new int[][]
	{
		new int[] { 0, 1, 2, 1, -3, 0, 1, -5, 1, 0, 2, 1, 2, 2, 2, 2, 1, -6, -6, -6, -6, -6, -6, -6, -6, -2, 1, -2 },
		new int[] { 1, 0, 1, 1, 0, 1, 2, -3, 0, 1, 2, 2, 2, -2, -2, -4, -3, -3, -1, -1, 0, 0, -3, -3, -2, 1, 0, 1 },
		new int[] { 0, 1, 1, 0, 0, 0, -1, 1, 0, 1, -1, 0, 1, 2, 1, -1, 1, 1, 1, 2, 2, 2, 0, 0, -1, 2, 1, 2 },
		new int[] { 0, 1, -1, 0, 2, 1, 1, 2, -1, -1, -4, -3, -2, 1, 2, 2, 2, 1, 0, 2, -1, 1, -2, 0, 1, 1, 1, 0 },
	};

	// Attributes a keeper does not show.
	static readonly int[] keeperHidden = new int[] { 7, 17, 18, 19, 20, 21, 22, 23, 24, 27 };

	// The attributes behind each group slot after OVERALL.
	static readonly int[][] outfieldGroups = new int[][]
	{
		new int[] { 10, 11, 12, 6, 2 },
		new int[] { 15, 14, 13, 16, 21 },
		new int[] { 11, 10 },
		new int[] { 15, 17 },
		new int[] { 21, 20, 18 },
		new int[] { 16, 19, 7 },
		new int[] { 5, 25 },
		new int[] { 4, 26 },
	};

	static readonly int[][] keeperGroups = new int[][]
	{
		new int[] { 14, 12, 13, 15, 10 },
		new int[] { 11, 1 },
		new int[] { 14, 16 },
		new int[] { 11 },
		new int[] { 13 },
		new int[] { 6, 10 },
	};

	static readonly Dictionary<int, PlayerAttributes> cache = new Dictionary<int, PlayerAttributes>();

	/// <summary>
	/// The attributes to show for a player, OVERALL being his current rating. The attribute
	/// changes of the club career's training (managedAttributes) are not run in this port, so none
	/// is applied.
	/// </summary>
	public static PlayerAttributes GetAttributesForDisplay(int playerID, ManagedAttributes managedAttributes = null)
	{
		PlayerAttributes attributes = GetAttributes(playerID);
		attributes.groupedAttrs[(int)PlayerAttributes.Grouped.OVERALL] = Player.GetRating(playerID);
		return attributes;
	}

	/// <summary>
	/// The attributes the match engine plays a player with. The result is the caller's own copy.
	/// </summary>
	public static PlayerAttributes GetAttributesForMatchEngine(int playerID, ManagedAttributes managedAttributes = null)
	{
		return GetAttributes(playerID);
	}

	public static string attributeIdToFullName(int attributeID, bool isKeeper)
	{
		return Translation.GetText("attr-" + (isKeeper ? keeperNames : outfieldNames)[attributeID]);
	}

	/// <summary>
	/// Red for poor (1-5), orange for fair (6-10), yellow for good (11-15), green for excellent.
	/// </summary>
	public static Color getAttributeValueColour(int value)
	{
		if (value <= 5)
		{
			return Helpers.HexToColour("D32F2FFF");
		}
		else if (value <= 10)
		{
			return Helpers.HexToColour("FF6200FF");
		}
		else if (value <= 15)
		{
			return Helpers.HexToColour("FBC02DFF");
		}
		return Helpers.HexToColour("388E3CFF");
	}

	/// <summary>
	/// Forgets every player's attributes, for a new game seed.
	/// </summary>
	public static void ClearCache()
	{
		lock (cache)
		{
			cache.Clear();
		}
	}

	static PlayerAttributes GetAttributes(int playerID)
	{
		lock (cache)
		{
			PlayerAttributes attributes;
			if (!cache.TryGetValue(playerID, out attributes))
			{
				attributes = Make(playerID);
				cache.Add(playerID, attributes);
			}
			return attributes.Copy();
		}
	}

	static PlayerAttributes Make(int playerID)
	{
		int position = Player.GetPosition(playerID, true);
		if (position == 0)
		{
			position = Player.GetPosition(playerID);
		}
		int role;
		if ((position & 1) != 0)
		{
			role = 0;
		}
		else if ((position & 14) != 0)
		{
			role = 1;
		}
		else if ((position & 8176) != 0)
		{
			role = 2;
		}
		else
		{
			role = 3;
		}
		// Wide players (left or right columns) are quicker and cross better, and win fewer headers.
		bool wide = role != 0 && (position & (9362 | 37448)) != 0;

		PlayerAttributes attributes = new PlayerAttributes();
		attributes.isKeeper = role == 0;
		RNG rng = new RNG(Player.GetGameSeed() * 7919 + playerID * 31 + 17);
		float level = (PlayerData.GetRating(playerID) - 40) / 3f;
		for (int i = 0; i < NUM_ATTRIBUTES; i++)
		{
			float value = level + roleOffsets[role][i] + rng.GetRand(-2, 2);
			if (wide && (i == 4 || i == 18))
			{
				value += 2;
			}
			else if (wide && i == 6)
			{
				value -= 2;
			}
			attributes.attrs[i] = Math.Clamp((int)Math.Round(value), 1, 20);
			attributes.attrsDisplay[i] = attributes.attrs[i];
		}

		int[][] groups = outfieldGroups;
		if (attributes.isKeeper)
		{
			groups = keeperGroups;
			foreach (int id in keeperHidden)
			{
				attributes.attrsDisplay[id] = 0;
			}
		}
		for (int g = 0; g < attributes.groupedAttrs.Length - 1; g++)
		{
			attributes.groupedAttrs[g + 1] = g < groups.Length ? GroupRating(attributes.attrs, groups[g]) : 0;
		}
		return attributes;
	}

	// The average of the attributes on the rating scale, the inverse of the level above.
	static int GroupRating(int[] attrs, int[] ids)
	{
		float sum = 0;
		foreach (int id in ids)
		{
			sum += attrs[id];
		}
		return Math.Clamp((int)Math.Round(40 + 3 * sum / ids.Length), 1, 99);
	}
}

using System.Collections.Generic;
using System.Linq;

/// <summary>
/// The managed club's facilities: the level bought of each upgrade of the facility trees
/// (Constants.CONST_FACILITY_TECH_TREES), none to begin with, and what may be bought next.
/// </summary>
public static class Facilities
{
	static readonly Dictionary<int, int> levels = new Dictionary<int, int>();

	public static int GetFacilityLevel(int id)
	{
		int level;
		return levels.TryGetValue(id, out level) ? level : 0;
	}

	public static FacilityUnlockable GetFacilityUnlockable(int id)
	{
		int tree = GetFacilityTree(id);
		return tree < 0 ? null : GetFacilityUnlockable(id, Constants.CONST_FACILITY_TECH_TREES[tree]);
	}

	public static FacilityUnlockable GetFacilityUnlockable(int id, FacilityTree tree)
	{
		return tree.Unlockables.FirstOrDefault(u => u.ID == id);
	}

	/// <summary>The index of the tree holding the upgrade, or -1.</summary>
	public static int GetFacilityTree(int id)
	{
		return System.Array.FindIndex(Constants.CONST_FACILITY_TECH_TREES, tree => GetFacilityUnlockable(id, tree) != null);
	}

	public static string GetFacilityBranch(int id)
	{
		FacilityUnlockable unlockable = GetFacilityUnlockable(id);
		return unlockable == null ? string.Empty : unlockable.Branch;
	}

	public static int GetFacilityNumLevels(int id)
	{
		FacilityUnlockable unlockable = GetFacilityUnlockable(id);
		return unlockable == null ? 0 : unlockable.NumLevels;
	}

	/// <summary>The highest tier of the branch whose upgrades are all bought in full (0: none).</summary>
	public static int GetHighestFullyUnlockedFacilityTier(int tree, string branch)
	{
		List<FacilityUnlockable> inBranch = Constants.CONST_FACILITY_TECH_TREES[tree].Unlockables.Where(u => u.Branch == branch).ToList();
		int tier = 0;
		while (inBranch.Any(u => u.Tier == tier + 1) && inBranch.Where(u => u.Tier == tier + 1).All(u => GetFacilityLevel(u.ID) >= u.NumLevels))
		{
			tier++;
		}
		return tier;
	}

	/// <summary>
	/// The benefits of the upgrade at the level, one a line; nextLevel gives those of the level
	/// after it instead.
	/// </summary>
	public static string GetFacilityBenefitsString(FacilityUnlockable unlockable, int level, bool nextLevel)
	{
		int shownLevel = nextLevel ? level + 1 : level;
		string text = string.Empty;
		foreach (FacilityBenefit benefit in unlockable.Benefits)
		{
			text += Translation.TemplateReplace(Translation.GetText(benefit.TemplateText), new Dictionary<string, string>
			{
				{ "Beneficiary", Translation.GetText(benefit.Beneficiary) },
				{ "Increase", "+" + shownLevel }
			}) + System.Environment.NewLine;
		}
		return text;
	}

	/// <summary>How many upgrades the club's points would buy now, for the facilities blobs.</summary>
	public static int GetFacilitiesBlobCount()
	{
		int count = 0;
		for (int tree = 0; tree < Constants.CONST_FACILITY_TECH_TREES.Length; tree++)
		{
			foreach (FacilityUnlockable unlockable in Constants.CONST_FACILITY_TECH_TREES[tree].Unlockables)
			{
				if (GetFacilityLevel(unlockable.ID) < unlockable.NumLevels && unlockable.Cost <= Game.instance.ClubPoints
					&& unlockable.Tier <= GetHighestFullyUnlockedFacilityTier(tree, unlockable.Branch) + 1)
				{
					count++;
				}
			}
		}
		return count;
	}
}

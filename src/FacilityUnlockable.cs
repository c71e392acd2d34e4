using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// An upgrade of a facility tree, on its node of the tree: its id, texts (strings keys), cost in
/// club points, tier and branch in the tree, number of levels, image and benefits.
/// </summary>
public class FacilityUnlockable : MonoBehaviour
{
	public int ID;
	public string Name;
	public string Description;
	public int Cost;
	public int Tier;
	public string Branch;
	public int NumLevels = 1;
	public Sprite image;
	public List<FacilityBenefit> Benefits = new List<FacilityBenefit>();
}

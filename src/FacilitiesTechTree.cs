using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The base of the facility screens: draws a facility tree's upgrades as nodes that open their
/// upgrade modal, shows each node's level, and switches between the tree and the facility's other
/// sub-screen.
/// </summary>
public class FacilitiesTechTree : MonoBehaviour
{
	GameObject treeContainer;

	protected void DrawTechTree(GameObject screen, GameObject treeContainer, int tree)
	{
		this.treeContainer = treeContainer;
		foreach (FacilityUnlockable unlockable in Constants.CONST_FACILITY_TECH_TREES[tree].Unlockables)
		{
			GameObject node = Instantiate(unlockable.gameObject, treeContainer.transform, false);
			node.name = "Unlockable" + unlockable.ID;
			node.GetComponent<Button>().onClick.AddListener(() => ModalController.Instance().ShowFacilityUpgradeModal(node));
		}
		RedrawAllUnlockedUnlockables(false);
	}

	/// <summary>Shows each node's level bought, as "level/levels".</summary>
	public void RedrawAllUnlockedUnlockables(bool animate)
	{
		if (treeContainer == null)
		{
			return;
		}
		foreach (FacilityUnlockable node in treeContainer.GetComponentsInChildren<FacilityUnlockable>(true))
		{
			node.transform.Find("Level/Text").GetComponent<Text>().text = Facilities.GetFacilityLevel(node.ID) + "/" + node.NumLevels;
		}
	}

	/// <summary>Sub-screen 1 is the facility's own panel (otherPanel), 2 its tree.</summary>
	protected void ShowSubScreen(string otherPanel, int screen)
	{
		transform.Find(otherPanel).gameObject.SetActive(screen == 1);
		transform.Find("TreeContainer").gameObject.SetActive(screen == 2);
	}
}

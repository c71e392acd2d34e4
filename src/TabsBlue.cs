using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// A strip of tab buttons (the children of its object): the selected tab is drawn in the
/// selected colour and the others in the plain one. defaultTab is the tab a screen opens on, the
/// first one unless set.
/// </summary>
public class TabsBlue : MonoBehaviour
{
	static readonly Color SelectedColour = new Color(0.33f, 0.85f, 0.25f, 1f);
	static readonly Color UnselectedColour = new Color(0.65f, 0.78f, 0.98f, 1f);

	GameObject defaultTabObject;

	public GameObject defaultTab
	{
		get
		{
			if (defaultTabObject == null)
			{
				defaultTabObject = transform.GetChild(0).gameObject;
			}
			return defaultTabObject;
		}
		set
		{
			defaultTabObject = value;
		}
	}

	/// <summary>Selects tab and unselects the other tabs of the strip.</summary>
	public void TabSelected(GameObject tab)
	{
		foreach (Transform child in transform)
		{
			if (child.gameObject != tab)
			{
				UnselectTab(child.gameObject);
			}
		}
		SelectTab(tab);
	}

	public void TabSelectedIndex(int index)
	{
		TabSelected(transform.GetChild(index).gameObject);
	}

	public void SelectTab(GameObject tab)
	{
		Colour(tab, SelectedColour);
	}

	public void UnselectTab(GameObject tab)
	{
		Colour(tab, UnselectedColour);
	}

	static void Colour(GameObject tab, Color colour)
	{
		Image image = tab.GetComponent<Image>();
		if (image != null)
		{
			image.color = colour;
		}
	}
}

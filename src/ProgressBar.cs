using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// A bar filled to currentAmount of maxAmount. After the amounts change, clearing hasSet makes
/// the "Fill" image run up to the new level over a few frames; progBarFilling is set meanwhile.
/// </summary>
public class ProgressBar : MonoBehaviour
{
	public float currentAmount;
	public float maxAmount;
	public bool hasSet;
	public bool progBarFilling;

	// The share of the bar filled per second while it runs up.
	const float FillSpeed = 2f;

	void Update()
	{
		if (hasSet)
		{
			return;
		}
		Image fill = transform.Find("Fill").GetComponent<Image>();
		float target = maxAmount > 0 ? Mathf.Min(1f, Mathf.Max(0f, currentAmount / maxAmount)) : 0f;
		float step = FillSpeed * Time.deltaTime;
		progBarFilling = true;
		fill.fillAmount = Mathf.Abs(target - fill.fillAmount) <= step ? target : fill.fillAmount + (target > fill.fillAmount ? step : -step);
		if (fill.fillAmount == target)
		{
			progBarFilling = false;
			hasSet = true;
		}
	}
}

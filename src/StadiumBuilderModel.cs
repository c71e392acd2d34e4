using UnityEngine;

/// <summary>
/// The stadium builder's model of the stadium: whether it is being edited, its part picker, and
/// whether it must be drawn again.
/// </summary>
public class StadiumBuilderModel : MonoBehaviour
{
	public bool inEditMode;
	public bool redrawRequested;

	public void HideStadiumPartPickerModal()
	{
		transform.Find("StadiumPartPicker").gameObject.SetActive(false);
	}

	public void RequestStadiumRedraw()
	{
		redrawRequested = true;
	}
}

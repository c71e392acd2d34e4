using UnityEngine.Events;
using UnityEngine.UI;

/// <summary>
/// A button that flips between two states, as the squad list's column headers do (ascending and
/// descending). Each click flips isToggled and tells onClick's listeners the new state.
/// </summary>
public class ToggleButton : Button
{
	public bool isToggled;

	public new UnityEvent<bool> onClick = new UnityEvent<bool>();

	void Awake()
	{
		base.onClick.AddListener(() =>
		{
			isToggled = !isToggled;
			onClick.Invoke(isToggled);
		});
	}
}

// Stands in for Unity's UnityEngine.UI Selectable, ColorBlock, Button, Toggle and Slider: the clickable
// controls and their events. The frame loop's `click` runs Button.onClick, or flips a Toggle's isOn.
using UnityEngine.EventSystems;
using UnityEngine.Events;

namespace UnityEngine.UI
{
	public struct ColorBlock
	{
		public Color normalColor { get; set; }
		public Color disabledColor { get; set; }
	}

	public class Selectable : UIBehaviour
	{
		public enum Transition
		{
			None,
			ColorTint,
			SpriteSwap,
			Animation
		}

		public bool interactable { get; set; } = true;
		public Transition transition { get; set; } = Transition.ColorTint;
		// Unity's default tints: white, and a half-transparent light grey when disabled.
		public ColorBlock colors { get; set; } = new ColorBlock { normalColor = new Color(1f, 1f, 1f, 1f), disabledColor = new Color(200f / 255f, 200f / 255f, 200f / 255f, 128f / 255f) };

		// With no event system and no keyboard focus here, selecting a control changes nothing.
		public void Select()
		{
		}
	}

	public class Button : Selectable
	{
		public class ButtonClickedEvent : UnityEvent
		{
		}

		public ButtonClickedEvent onClick { get; set; } = new ButtonClickedEvent();
	}

	public class Toggle : Selectable
	{
		public class ToggleEvent : UnityEvent<bool>
		{
		}

		public ToggleEvent onValueChanged = new ToggleEvent();

		bool on;

		// Setting a different value tells the listeners, as in Unity.
		public bool isOn
		{
			get
			{
				return on;
			}
			set
			{
				if (on == value)
				{
					return;
				}
				on = value;
				onValueChanged.Invoke(on);
			}
		}
	}

	public class Slider : Selectable
	{
		public class SliderEvent : UnityEvent<float>
		{
		}

		public SliderEvent onValueChanged { get; set; } = new SliderEvent();

		float current;

		// The scene's slider range is not known here, so values are kept as set; a change tells the
		// listeners.
		public float value
		{
			get
			{
				return current;
			}
			set
			{
				if (current == value)
				{
					return;
				}
				current = value;
				onValueChanged.Invoke(current);
			}
		}
	}
}

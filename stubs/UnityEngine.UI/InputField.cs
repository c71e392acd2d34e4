// Stands in for Unity's UnityEngine.UI.InputField: a text entry box. The frame loop's `type` sets its
// text and ends the edit. The text is also written to the box's own Text, as Unity's input field shows
// what is typed.
using UnityEngine.Events;

namespace UnityEngine.UI
{
	public class InputField : Selectable
	{
		public class SubmitEvent : UnityEvent<string>
		{
		}

		public SubmitEvent onEndEdit { get; set; } = new SubmitEvent();

		// There is no keyboard focus here.
		public bool isFocused
		{
			get
			{
				return false;
			}
		}

		string current = string.Empty;

		public string text
		{
			get
			{
				return current;
			}
			set
			{
				string next = value ?? string.Empty;
				if (current == next)
				{
					return;
				}
				current = next;
				Text shown = FindTextComponent();
				if (shown != null)
				{
					shown.text = current;
				}
			}
		}

		// The Text showing the typed text: the box's first child Text that is not its placeholder, as
		// in Unity's input field layout.
		Text FindTextComponent()
		{
			for (int i = 0; i < transform.childCount; i++)
			{
				Transform child = transform.GetChild(i);
				if (child.name == "Placeholder")
				{
					continue;
				}
				Text[] texts = child.GetComponents<Text>();
				if (texts.Length > 0)
				{
					return texts[0];
				}
			}
			return null;
		}
	}
}

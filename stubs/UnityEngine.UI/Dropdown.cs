// Stands in for Unity's UnityEngine.UI.Dropdown: a list of options and the chosen index.
using System.Collections.Generic;
using UnityEngine.Events;

namespace UnityEngine.UI
{
	public class Dropdown : Selectable
	{
		public class OptionData
		{
			public string text { get; set; }
		}

		public class DropdownEvent : UnityEvent<int>
		{
		}

		public List<OptionData> options { get; set; } = new List<OptionData>();
		public DropdownEvent onValueChanged { get; set; } = new DropdownEvent();

		int current;

		// As in Unity: ignored with no options or when unchanged, kept within the options, and a
		// change tells the listeners.
		public int value
		{
			get
			{
				return current;
			}
			set
			{
				if (value == current || options.Count == 0)
				{
					return;
				}
				current = Mathf.Clamp(value, 0, options.Count - 1);
				onValueChanged.Invoke(current);
			}
		}

		public void ClearOptions()
		{
			options.Clear();
		}
	}
}

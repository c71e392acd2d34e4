// Stands in for Unity's UnityEngine.EventSystems.EventTrigger, BaseEventData and EventTriggerType: a
// component holding pointer-event entries. There is no pointer here, so the entries are kept but
// nothing raises them.
using System.Collections.Generic;
using UnityEngine.Events;

namespace UnityEngine.EventSystems
{
	public enum EventTriggerType
	{
		PointerEnter = 0,
		PointerExit = 1
	}

	public class BaseEventData
	{
	}

	public class EventTrigger : MonoBehaviour
	{
		public class TriggerEvent : UnityEvent<BaseEventData>
		{
		}

		public class Entry
		{
			public EventTriggerType eventID = EventTriggerType.PointerEnter;
			public TriggerEvent callback = new TriggerEvent();
		}

		public List<Entry> triggers = new List<Entry>();
	}
}

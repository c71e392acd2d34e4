// Stands in for Unity Analytics (UnityEngine.Analytics.Analytics): nothing is sent; each custom event is
// recorded in Analytics.events with its parameters.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine.Analytics
{
	public static class Analytics
	{
		public static readonly List<string> events = new List<string>();

		public static void CustomEvent(string customEventName)
		{
			events.Add(customEventName);
		}

		public static void CustomEvent(string customEventName, IDictionary<string, object> eventData)
		{
			events.Add(customEventName + " " + string.Join(", ", eventData.Select(pair => pair.Key + "=" + pair.Value)));
		}
	}
}

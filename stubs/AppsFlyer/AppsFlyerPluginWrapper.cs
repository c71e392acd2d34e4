// Stands in for the AppsFlyer attribution plugin's wrapper: nothing is sent anywhere; the events
// are kept, in order, as "name" followed by their values.
using System.Collections.Generic;

public static class AppsFlyerPluginWrapper
{
	public static readonly List<string> TrackedEvents = new List<string>();

	public static void TrackEvent(string eventName, string eventValue)
	{
		TrackedEvents.Add(eventName + " " + eventValue);
	}

	public static void TrackRichEvent(string eventName, Dictionary<string, string> eventValues)
	{
		List<string> values = new List<string>();
		foreach (KeyValuePair<string, string> pair in eventValues)
			values.Add(pair.Key + "=" + pair.Value);
		TrackedEvents.Add(eventName + " " + string.Join(",", values));
	}
}

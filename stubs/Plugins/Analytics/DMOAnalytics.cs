// Stand-in for Disney DMO Analytics: events are recorded in DMOAnalytics.Events, nothing is sent.
using System.Collections.Generic;

namespace Disney.DMOAnalytics
{
	public class DMOAnalytics
	{
		public static readonly DMOAnalytics SharedAnalytics = new DMOAnalytics();

		public static readonly List<KeyValuePair<string, Dictionary<string, object>>> Events = new List<KeyValuePair<string, Dictionary<string, object>>>();

		public void LogAnalyticsEventWithContext(string a_eventName, Dictionary<string, object> a_context)
		{
			Events.Add(new KeyValuePair<string, Dictionary<string, object>>(a_eventName, new Dictionary<string, object>(a_context)));
		}
	}
}

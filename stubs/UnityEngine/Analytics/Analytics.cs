// Stand-in for UnityEngine.Analytics' Analytics.CustomEvent (not Unity's code): prints each event and its values.
using System;
using System.Collections.Generic;

namespace UnityEngine.Analytics
{
	public enum AnalyticsResult
	{
		Ok,
		NotInitialized,
		AnalyticsDisabled,
		TooManyItems,
		SizeLimitReached,
		TooManyRequests,
		InvalidData,
		UnsupportedPlatform
	}

	public static class Analytics
	{
		public static AnalyticsResult CustomEvent(string customEventName, IDictionary<string, object> eventData)
		{
			var values = new List<string>();
			foreach (KeyValuePair<string, object> kv in eventData) values.Add(kv.Key + " = " + kv.Value);
			Console.WriteLine("[analytics] " + customEventName + " {" + string.Join("; ", values) + "}");
			return AnalyticsResult.Ok;
		}
	}
}

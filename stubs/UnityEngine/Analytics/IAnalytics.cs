// Stand-in for the analytics plug-in: its IAnalytics interface, and one implementation that prints each event.
using System.Collections.Generic;
using UnityEngine;

namespace Analytics
{
	public interface IAnalytics
	{
		void LogEvent(string eventName);
		void LogEvent(string eventName, Dictionary<string, string> parameters);
	}

	public class PrintedAnalytics : IAnalytics
	{
		public void LogEvent(string eventName)
		{
			LogEvent(eventName, null);
		}

		public void LogEvent(string eventName, Dictionary<string, string> parameters)
		{
			List<string> pairs = new List<string>();
			if (parameters != null)
				foreach (KeyValuePair<string, string> p in parameters)
					pairs.Add(p.Key + "=" + p.Value);
			Debug.Log("[analytics] " + eventName + " " + string.Join(", ", pairs.ToArray()));
		}
	}
}

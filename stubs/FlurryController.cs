// Stand-in for the analytics service's controller, which can't be reached here: it writes each event with Debug.Log.
using UnityEngine;

public class FlurryController
{
	public static void LogEvent(string eventName, string paramName, string paramValue)
	{
		Debug.Log(string.Format("Analytics event {0}: {1} = {2}", eventName, paramName, paramValue));
	}
}

// Stand-in for Google Analytics for Unity (GoogleAnalyticsV3): each hit is written to the log, not sent.
using UnityEngine;

public class GoogleAnalyticsV3 : MonoBehaviour
{
	public void LogScreen(string title)
	{
		Debug.Log("analytics screen: "+title);
	}

	public void LogEvent(string eventCategory, string eventAction, string eventLabel, long value)
	{
		Debug.Log("analytics event: "+eventCategory+" "+eventAction+" "+eventLabel+" "+value);
	}
}

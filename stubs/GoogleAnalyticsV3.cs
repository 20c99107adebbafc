// Stand-in for Google's analytics plug-in component: each hit is written to the log instead of being sent.
using UnityEngine;

public class GoogleAnalyticsV3 : MonoBehaviour {

	public void StartSession () {
		Debug.Log("Analytics session started");
	}

	public void LogScreen (string title) {
		Debug.Log("Analytics screen: " + title);
	}

	public void LogEvent (string eventCategory, string eventAction, string eventLabel, long value) {
		Debug.Log("Analytics event: " + eventCategory + "/" + eventAction + "/" + eventLabel + " " + value);
	}
}

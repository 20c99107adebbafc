// Stand-in for the ad service: there is no ad network here, so no interstitial is ready
// unless a test's own call sets `ready`; showing one writes a line to the log.
using UnityEngine;

public class Ad {

	public static Ad I = new Ad();
	public bool ready;

	public bool IsAdReady () {
		return ready;
	}

	public void ShowInterstitial () {
		ready = false;
		Debug.Log("Interstitial shown");
	}
}

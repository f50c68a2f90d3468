// Stand-in for the ad service (no ad network here): an interstitial prints one line, and a rewarded
// video reports itself watched to the end through the PlayerPrefs flag "rewardvdo" that the menu reads.
using UnityEngine;

public static class AdsTest {
	public static void _ShowAdmobIntertitial () {
		Debug.Log ("interstitial ad shown");
	}

	public static void _ShowRewardedVideo () {
		Debug.Log ("rewarded video watched");
		PlayerPrefs.SetInt ("rewardvdo", 1);
	}
}

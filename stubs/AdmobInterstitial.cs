// Stand-in for the interstitial ad service: the scenes put it on the object named
// AdmobInterstitial, and it counts the ads it is asked to show.
using UnityEngine;

public class AdmobInterstitial : MonoBehaviour {
	public static int shown;
	
	void ShowAdsOnFail () {
		shown ++;
	}
}

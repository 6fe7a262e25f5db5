// Plain stand-in for the game's ad service (interstitials through IronSource and AdMob): it shows
// no ad and only logs that one was requested.
using UnityEngine;

public class AdNetwork {

	public static void Show_Interstitials_Iron_nd_AdMob() {
		Debug.Log("AdNetwork: interstitial requested, no ad shown");
	}
}

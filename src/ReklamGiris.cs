/*
 * Sets up AdMob when the scene starts: initializes it, shows a smart banner at the top center and
 * requests an interstitial ad.
 */
using UnityEngine;

public class ReklamGiris : MonoBehaviour {
	
	void Start () 
	{
		AdMob.init("YOUR_PUBLISHER_ID","YOUR_PUBLISHER_ID");
		AdMob.createBanner("YOUR_BANNER_AD_UNIT_ID", "YOUR_BANNER_AD_UNIT_ID", AdMobBanner.AD_SMART_BANNER, AdMobLocation.TOP_CENTER);
		AdMob.requestInterstital("YOUR_INTERSTITIAL_AD_UNIT_ID", "YOUR_INTERSTITIAL_AD_UNIT_ID");

	}

	void Update () {
		
	}
}

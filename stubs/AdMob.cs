// Stand-in for the AdMob plug-in, an ad service that is not rebuilt: it shows no ads and prints each call instead.
// A requested interstitial shows once; a display with none requested prints nothing.
using System;

public enum AdMobBanner { AD_SMART_BANNER }

public enum AdMobLocation { TOP_CENTER }

public static class AdMob {
	private static bool banner;
	private static bool interstitial;

	public static void init(string androidId, string iosId) {
		Console.WriteLine("ad service init");
	}

	public static void createBanner(string androidUnit, string iosUnit, AdMobBanner type, AdMobLocation location) {
		banner = true;
		Console.WriteLine("ad banner " + type + " " + location);
	}

	public static void destroyBanner() {
		if (banner) Console.WriteLine("ad banner removed");
		banner = false;
	}

	public static void requestInterstital(string androidUnit, string iosUnit) {
		interstitial = true;
		Console.WriteLine("interstitial requested");
	}

	public static void displayInterstital() {
		if (interstitial) Console.WriteLine("interstitial shown");
		interstitial = false;
	}
}

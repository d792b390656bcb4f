// Stand-in for the Admob, Chartboost and HeyZap ad SDKs: no ad service is reached. Showing an
// interstitial prints the network and the ids it was given.
using System;

public static class AdNetworks {
	public static void ShowInterstitial (string network, params string[] ids) {
		Console.WriteLine ("[ad] " + network + " interstitial: " + string.Join (", ", ids));
	}
}

/*
 * Hands adType, Admob by default, to AdSettings.ShowInterstialAd; Singleton's Instance creates the
 * one AdManager on first use.
 */
using UnityEngine;

public class AdManager : Singleton<AdManager> {

	public AdType adType = AdType.Admob;

	public void ShowFullScreenAds () {
		AdSettings.ShowInterstialAd (adType);
	}
}

/*
 * Keeps one persistent holder of ad network IDs across scene loads and routes interstitial
 * requests to AdNetworks by network type.
 */
using UnityEngine;

public class AdSettings : MonoBehaviour
{
    internal  static AdSettings instance;

    public string chartBoostID = "YOUR_CHARTBOOST_APP_ID";
    public string chartBoostSignature = "YOUR_CHARTBOOST_APP_SIGNATURE";
    public string heyzapID = string.Empty;

    static public string admobInterstialID = "YOUR_ADMOB_INTERSTITIAL_AD_UNIT_ID";

    void Awake()
    {
        // The first instance survives scene changes; any later copy, such as one from reloading a
        // scene that contains it, destroys its own GameObject.
        if (instance == null)
        {
            DontDestroyOnLoad(this.gameObject);
            instance = this;
        }
        else
        {
            Destroy(this.gameObject);
            return;
        }
    }

	void Start ()
    {
	
	}

    static public void ShowInterstialAd(AdType adType)
    {
        switch (adType)
        {
            case AdType.Admob:
                AdNetworks.ShowInterstitial("Admob", admobInterstialID);
                break;
            case AdType.Chartboost:
                // Chartboost and HeyZap read instance fields, so an AdSettings must have awoken
                // first; Admob uses the static ID.
                AdNetworks.ShowInterstitial("Chartboost", instance.chartBoostID, instance.chartBoostSignature);
                break;
            case AdType.HeyZap:
                AdNetworks.ShowInterstitial("HeyZap", instance.heyzapID);
                break;
        }
    }
}

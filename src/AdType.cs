/// <summary>
/// The choice that AdManager hands to AdSettings.ShowInterstialAd through its adType field.
/// </summary>
public enum AdType {
	Admob,
	Chartboost,
	HeyZap
}

/// <summary>
/// Exposes four fixed ad unit name strings as read-only static properties.
/// </summary>
public static class IronSourceAdUnits
{
	public static string REWARDED_VIDEO { get { return "rewardedvideo"; } }

	public static string INTERSTITIAL { get { return "interstitial"; } }

	public static string OFFERWALL { get { return "offerwall"; } }

	public static string BANNER { get { return "banner"; } }
}

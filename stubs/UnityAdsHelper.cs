/*
 * Stand-in for the ad helper (UnityAdsHelper). No ad service is here: it is never initialised,
 * supported or ready, and ShowAd shows nothing.
 */
public static class UnityAdsHelper
{
	public static bool isInitialized { get { return false; } }
	public static bool isSupported { get { return false; } }
	public static bool IsReady() { return false; }
	public static void ShowAd() { }
}

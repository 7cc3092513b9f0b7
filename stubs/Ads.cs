// Stand-ins for the two ad services' SDKs, not the services: each says what it does and counts
// the ads it shows.
using UnityEngine;

public static class StartAppWrapper {
	public static int shown;

	public static void loadAd() { Engine.Log("StartApp: ad loaded"); }

	public static void showAd() { Engine.Log("StartApp: ad shown, " + ++shown + " so far"); }
}

public static class AdBuddizBinding {
	public static int shown;

	public static void SetAndroidPublisherKey(string key) { Engine.Log("AdBuddiz: publisher key " + key); }

	public static void CacheAds() { Engine.Log("AdBuddiz: ads cached"); }

	public static void ShowAd() { Engine.Log("AdBuddiz: ad shown, " + ++shown + " so far"); }
}

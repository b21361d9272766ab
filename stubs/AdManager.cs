// Stand-in for the ad networks (Unity Ads and AdMob): prints which network's ad it would show.
using UnityEngine;

public static class AdManager
{
	public static void showUnityAd() => Engine.Show("Unity ad");

	public static void showAdMobAd() => Engine.Show("AdMob ad");
}

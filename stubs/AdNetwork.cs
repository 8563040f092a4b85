// A plain stand-in for the ad networks, which are not rebuilt: each interstitial call prints the ad it
// would show, and none shows once PlayerPrefs removeAds is 1.
using UnityEngine;

public static class AdNetwork
{
	public static string lastShown;
	public static bool bannerHidden;

	public static void Show_Interstitials_Iron_nd_AdMob() { Interstitial("IronSource or AdMob interstitial"); }
	public static void Game_Over_Pause_Ads() { Interstitial("pause interstitial"); }
	public static void Chartboost_Interstitial_Show() { Interstitial("Chartboost interstitial"); }

	public static void hideAdmob()
	{
		bannerHidden = true;
		Debug.Log("Ads: banner hidden");
	}

	public static string rateUsLink() { return "https://play.google.com/store/apps/details?id=com.example.oceangame"; }

	static void Interstitial(string ad)
	{
		if (PlayerPrefs.GetInt("removeAds") == 1) return;
		lastShown = ad;
		Debug.Log("Ads: " + ad);
	}
}

/*
 * Decides when to show a full-screen ad and which network serves it. It keeps a running count of
 * shown ads in PlayerPrefs under "num_of_ads_show". initAds sets up Config's ad flag and
 * initializes Unity Ads once. showAds alternates between the AdmobAds singleton and Unity video,
 * falling back to the other network when the first is not ready.
 */
using UnityEngine;
using UnityEngine.Advertisements;

public class AdsManager : MonoBehaviour
{
	public static int eachTimeToShow = 3;

	public static string adUnitAdmobAndroid = "YOUR_ADMOB_ANDROID_AD_UNIT_ID";
	public static string adUnitAdmobiOS = "YOUR_ADMOB_IOS_AD_UNIT_ID";

	public static void initAds ()
	{
		Config.setupShowingAds ();
		if (Advertisement.isInitialized == false) {
			if (Config.isAndroid ()) {
				Advertisement.Initialize ("YOUR_UNITY_ADS_ANDROID_GAME_ID");
			} else {
				Advertisement.Initialize ("YOUR_UNITY_ADS_IOS_GAME_ID");
			}
		}
	}

	public static int getAdsNumber ()
	{
		return PlayerPrefs.GetInt ("num_of_ads_show", 0);
	}

	public static void addNumberAds ()
	{
		int nums = getAdsNumber ();
		nums++;
		PlayerPrefs.SetInt ("num_of_ads_show", nums);
	}

	public static void showAds ()
	{
		// The play count starts at 1, so with eachTimeToShow 3, plays 1, 4 and 7 give num 0, 3 and
		// 6, and an ad is due.
		int num = Config.getNumOfPlay () - 1;
		if (num % eachTimeToShow == 0 && Config.isShowingAds) {
			int numOfAdsShow = getAdsNumber ();
			// Even counts try Admob first and odd counts try video first. The count below rises
			// even when neither network had an ad ready.
			if (numOfAdsShow % 2 == 0) {
				if (AdmobAds.instance.isAdmobReady ()) {
					AdmobAds.instance.showAdmobAds ();
				} else {
					showVideoAds ();
				}
			} else {
				if (isVideoReady ()) {//Else play Unity video ads
					showVideoAds ();
				} else { //play Admob ads
					AdmobAds.instance.showAdmobAds ();
				}
			}
			addNumberAds ();
		}
	}

	public static void showVideoAds ()
	{
		if (isVideoReady ()) {
			Advertisement.Show ("video");
		}
	}

	public static void showRewardVideoAds ()
	{
		if (isVideoReady ()) {
			Advertisement.Show ("rewardedVideo");
		}
	}

	public static bool isVideoReady ()
	{
		return Advertisement.IsReady ();
	}
}

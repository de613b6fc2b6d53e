using UnityEngine;
using GoogleMobileAds.Api;

public class AdmobAds : MonoBehaviour
{
	public static AdmobAds instance = null;
	
	[HideInInspector]
	public InterstitialAd interstitial;

	private AdRequest request;

	void Awake()
	{
		if (instance == null) {
			instance = this;
		} else if (instance != this) {
			Destroy(gameObject);
		}
		DontDestroyOnLoad(this);
	}

	// Use this for initialization
	void Start ()
	{
		if (Config.isAndroid ()) {
			interstitial = new InterstitialAd (AdsManager.adUnitAdmobAndroid);
		} else if (Config.isIOS ()) {
			interstitial = new InterstitialAd (AdsManager.adUnitAdmobiOS);
		} else {
			interstitial = new InterstitialAd ("unexpected_platform");
		}
		// Create an empty ad request.
		request = new AdRequest.Builder().Build ();
		// Load the interstitial with the request.
		interstitial.LoadAd (request);
	}

	/// <summary>
	/// Shows only once an interstitial has loaded, then makes and loads a new one, since a shown
	/// interstitial cannot load again, so a later call can find it ready.
	/// </summary>
	public void showAdmobAds ()
	{
		if (interstitial.IsLoaded ()) {
			interstitial.Show ();
			Start ();
		}
	}

	public bool isAdmobReady ()
	{
		return interstitial.IsLoaded ();
	}
}

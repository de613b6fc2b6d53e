using UnityEngine;

/// <summary>
/// Kept across scenes: whether reward ads have started and the store page for rating the game.
/// </summary>
public class PeltaLorAdsService : MonoBehaviour
{
	public static PeltaLorAdsService instance = null;
	public bool isStartedAdsReward = false;

	void Awake ()
	{
		if (instance == null) {
			instance = this;
			DontDestroyOnLoad (this);
		} else if (instance != this) {
			Destroy (gameObject);
		}
	}

	public bool isAdsRewardAvailable ()
	{
		return isStartedAdsReward && AdsManager.isVideoReady ();
	}

	public void doRatingGame ()
	{
		if (Config.isIOS ()) {
			Application.OpenURL (Config.rateiOSURL);
		} else if (Config.isAndroid ()) {
			Application.OpenURL (Config.rateAndroidURL);
		} else {
			Application.OpenURL (Config.rateWebURL);
		}
	}
}

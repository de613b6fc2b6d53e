/*
 * Runs the gift panel. Showing it resets the view to the gift. Rating starts the rating flow
 * through the ads service and records the gift at once. Half a second later it credits 2000 coins
 * and swaps to the thank-you view, then closes itself three seconds after that.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class GiftBoxHandler : MonoBehaviour
{
	public GameObject giftObject;
	public GameObject thankyouObject;

	public void ClickShowGift ()
	{
		gameObject.SetActive (true);
		giftObject.SetActive (true);
		thankyouObject.SetActive (false);
	}

	public void ClickCloseGiftBox ()
	{
		SoundManager.getInstance ().playEnemyTouch ();
		gameObject.SetActive (false);
	}

	public void ClickRateGiftBox ()
	{
		Invoke ("_addCoinsAndCloseGiftBox", 0.5f);
		PeltaLorAdsService.instance.doRatingGame ();
		Config.setRatedGift ();
	}

	void _addCoinsAndCloseGiftBox ()
	{
		SoundManager.getInstance ().playCollectDiamond ();
		Config.addToTotalCoin (2000);
		giftObject.SetActive (false);
		thankyouObject.SetActive (true);
		Invoke ("ClickCloseGiftBox", 3f);
	}

	public void ClickMarket ()
	{
		Config.fromScene = "Title";
		Config.LoadLevel ("Market");
	}
}

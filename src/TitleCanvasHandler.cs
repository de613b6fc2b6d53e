/*
 * Runs the title screen. On start it plays the title music, copies the sound switches into the
 * settings toggles, sets up ads and game services, and checks every three seconds whether the
 * rewarded-ad button should show. Button handlers either open panels with a click sound or load
 * scenes. The Escape key closes an open panel, or opens the quit box if none is open. The toggles
 * push their state back to SoundManager, which stores it.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
public class TitleCanvasHandler : MonoBehaviour
{
	// singleton
	public static TitleCanvasHandler instance = null;

	// settings
	public Toggle toggleSound;
	public Toggle toggleMusic;

	// gift stuff
	public GameObject giftBoxPanel;
	public GameObject giftBoxButton;

	// gift ads
	public GameObject rewardAdsButton;

	// ads panel
	public GameObject PeltaLorAdsPanel;

	// check is showed
	public GameObject settingPanel;
	public GameObject quitBox;
	public GameObject langPanel;

	// adding admob ads
	public GameObject admobOb;
	
	// Use this for initialization
	void Awake ()
	{
		// Keeps the first instance; a later copy destroys its GameObject.
		if (instance == null)
			instance = this;
		else
		if (instance != this)
			Destroy (gameObject);
	}

	void Start ()
	{
		SoundManager.getInstance ().playBgMusic (1);
		// Read after playBgMusic, which loads the stored switches if that has not happened yet, so
		// the toggles show the saved values.
		toggleMusic.isOn = SoundManager.getInstance ().isMusic;
		toggleSound.isOn = SoundManager.getInstance ().isSound;

		// add ads
		AdsManager.initAds ();
		// The first check runs immediately and then every 3 s, so the button follows reward
		// availability while the title screen is open.
		InvokeRepeating ("checkShowRewardGiftAds", 0f, 3f);

		// auth gameplay
		MyGamePlayService.auth ();

		// instantiate admob object
		if (AdmobAds.instance == null) {
			// Creates the ads object only when no instance exists, so coming back to the title
			// does not duplicate it.
			Instantiate (admobOb);
		}

		// the gift button is shown only while the rating gift is on offer
		if (!Config.getIsRateForGift ()) {
			hideGiftButton ();
		}
	}

	public void checkShowRewardGiftAds ()
	{
		if (PeltaLorAdsService.instance.isAdsRewardAvailable ()) {
			rewardAdsButton.SetActive (true);
		} else {
			rewardAdsButton.SetActive (false);
		}
	}

	// Update is called once per frame
	void Update ()
	{
		if (Input.GetKeyDown (KeyCode.Escape)) {
			// One Escape press closes at most one panel, checked in the order settings, quit box,
			// ads panel, language panel; only when none is open does the quit box appear.
			if (settingPanel.activeSelf) {
				hideSettingPanel ();
				return;
			}
			if (quitBox.activeSelf) {
				hideQuitBox ();
				return;
			}
			if (PeltaLorAdsPanel.activeSelf) {
				PeltaLorAdsPanel.SetActive (false);
				return;
			}
			if (langPanel.activeSelf) {
				langPanel.SetActive (false);
				return;
			}
			showQuitBox ();
		}
	}

	public void ClickFreeStage ()
	{
		// Records the scene of origin before loading; ClickToGame does not set it.
		Config.fromScene = "Title";
		Config.LoadLevel ("FreeCoin");
	}

	public void ClickToGame ()
	{
		Config.LoadLevel ("Stage");
	}

	public void ClickMarket ()
	{
		Config.fromScene = "Title";
		Config.LoadLevel ("Market");
	}

	public void ClickShareFacebook ()
	{
		Application.OpenURL (Config.facebookShareURL);
	}

	public void ClickShareTwitter ()
	{
		Application.OpenURL (Config.twitterShareURL);
	}
	
	public void ClickRateUs ()
	{
		// Chooses the rating link by platform, using the web link for anything that is neither iOS
		// nor Android.
		if (Config.isIOS ()) {
			Application.OpenURL (Config.rateiOSURL);
		} else if (Config.isAndroid ()) {
			Application.OpenURL (Config.rateAndroidURL);
		} else {
			Application.OpenURL (Config.rateWebURL);
		}
	}
	
	// menu btn
	public void ClickToggleSound ()
	{
		// Passes the toggle's current state; SoundManager saves it and applies it to later
		// effects.
		SoundManager.getInstance ().toggleSound (toggleSound.isOn);
	}

	public void ClickToggleMusic ()
	{
		SoundManager.getInstance ().toggleMusic (toggleMusic.isOn);
	}
	// menu btn
	public void ClickAds ()
	{
		if (Config.isIOS ()) {
			Application.OpenURL ("itms-apps://itunes.apple.com/app/idYOUR_IOS_APP_ID");
		} else if (Config.isAndroid ()) {
			Application.OpenURL ("market://details?id=com.peltalor.goldminer");
		} else {
			Application.OpenURL ("https://play.google.com/store/apps/details?id=com.peltalor.goldminer");
		}
	}

	public void ClickShowGift ()
	{
		SoundManager.getInstance ().playEnemyTouch ();
		giftBoxPanel.SetActive (true);
	}

	public void hideGiftButton ()
	{
		giftBoxButton.SetActive (false);
	}

	public void ClickShowSetting ()
	{
		SoundManager.getInstance ().playEnemyTouch ();
		settingPanel.SetActive (true);
	}

	public void hideSettingPanel ()
	{
		SoundManager.getInstance ().playEnemyTouch ();
		settingPanel.SetActive (false);
	}

	public void showQuitBox ()
	{
		quitBox.SetActive (true);
		SoundManager.getInstance ().playEnemyTouch ();
	}

	public void hideQuitBox ()
	{
		quitBox.SetActive (false);
		SoundManager.getInstance ().playEnemyTouch ();
	}

	public void ClickShowLeaderBoard ()
	{
		MyGamePlayService.showLeaderBoard ();
	}

	public void ClickShowArchivement ()
	{
		MyGamePlayService.showArchivementUI ();
	}

	public void ClickShowPeltaLorAdsPanel ()
	{
		SoundManager.getInstance ().playEnemyTouch ();
		PeltaLorAdsPanel.SetActive (true);
	}

	public void ClickShowLangPanel ()
	{
		SoundManager.getInstance ().playEnemyTouch ();
		langPanel.SetActive (true);
	}
}

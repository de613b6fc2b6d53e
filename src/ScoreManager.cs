/*
 * Tracks coins and kills for one run, shows them live, and at the end fills the result panel.
 * showScorePanel picks stars from coins, then experience and a bonus from kills, stars and scene
 * number. It adds coins and bonus to a coin total kept in PlayerPrefs and reveals each figure on a
 * short timer. After the stars it either opens the gift panel or shows an ad, depending on the
 * play count.
 */
using UnityEngine;
using UnityEngine.UI;

public class ScoreManager : MonoBehaviour
{
	/// <summary>
	/// Awake keeps the first instance and destroys any later one's GameObject.
	/// </summary>
	public static    ScoreManager instance = null;
	private int coinCount;
	private int enemyCount;
	/// <summary>
	/// Lifetime coin balance, loaded from and saved to the PlayerPrefs key total_coin.
	/// </summary>
	private int totalCoin;
	public GameObject coinObject;
	public Text txtCoin;
	public Text txtEnemy;
	public GameObject scorePanel;
	public Text scoreTitleTxt;
	public Text scoreKillTxt;
	public Text bonusTxt;
	public Text scoreCoinTxt;
	public Text scoreScoreTxt;
	public Text expTxt;

	private int coinBonus;

	public GameObject giftBoxPanel;
	public GameObject nextBtn;
	public GameObject replayBtn;
	public GameObject[] stars;
	public GameObject starArea;
	/// <summary>
	/// _starNumIndex is the next star to reveal; _starNum is how many to reveal.
	/// </summary>
	private int _starNumIndex = 0;
	private int _starNum = 1;
	private int _exp;
	public GameObject noticeImg;

	void Awake ()
	{
		if (instance == null) {
			instance = this;
		} else if (instance != this) {
			Destroy (gameObject);
		}
	}

	void Start ()
	{
		initScore ();
	}

	public void initScore ()
	{
		scorePanel.SetActive (false);
		loadScoreFromRef ();
		updateUI ();
	}

	public static ScoreManager getInstance ()
	{
		return instance;
	}

	public void loadScoreFromRef ()
	{
		totalCoin = PlayerPrefs.GetInt ("total_coin", 0);
	}

	public void saveTotalCoinToRef ()
	{
		PlayerPrefs.SetInt ("total_coin", totalCoin);
	}

	public void updateUI ()
	{
		updateCoinUI ();
		updateEnemyUI ();
		// Shows noticeImg whenever WeaponRefManager reports an upgrade is possible.
		if (WeaponRefManager.canUpgrade ()) {
			noticeImg.SetActive (true);
		} else {
			noticeImg.SetActive (false);
		}
	}

	/// <summary>
	/// Clears only the run counters; totalCoin is untouched.
	/// </summary>
	public void resetScore ()
	{
		enemyCount = 0;
		coinCount = 0;
	}

	private void _calculateTheStars ()
	{
		int milestone1;
		int milestone2;
		// Thresholds grow with the scene; scene 20 and up reuse the 200/140 pair.
		if (Config.currentScene < 2) {
			milestone1 = 40;
			milestone2 = 20;
		} else if (Config.currentScene < 4) {
			milestone1 = 60;
			milestone2 = 30;
		} else if (Config.currentScene < 10) {
			milestone1 = 100;
			milestone2 = 50;
		} else if (Config.currentScene < 15) {
			milestone1 = 150;
			milestone2 = 90;
		} else if (Config.currentScene < 20) {
			milestone1 = 200;
			milestone2 = 140;
		} else {
			milestone1 = 200;
			milestone2 = 140;
		}
		// Strictly greater: in scene 3 (60/30), 45 coins give 2 stars and exactly 30 gives 1.
		if (coinCount > milestone1) {
			_starNum = 3;
		} else if (coinCount > milestone2) {
			_starNum = 2;
		} else
			_starNum = 1;
	}

	private void _calculateTheBonusCoin (bool winStatus = true)
	{
		if (winStatus) {
			// Example: scene 3, 2 stars and 10 kills give (3 + 2) * 30 + 10 * 3 = 180; a loss with
			// the same kills gives 30.
			coinBonus = (Config.currentScene + _starNum) * 30 + enemyCount * Config.currentScene;
		} else {
			coinBonus = enemyCount * Config.currentScene;
		}
	}

	private void _calculateTheExp (bool isWin = false)
	{
		if (isWin) {
			// Example win: 10 kills, scene 3 and 45 coins give 20 + 60 + 45 = 125. Config.addExp
			// runs before the report, so getExp includes this run.
			_exp = enemyCount * 2 + Config.currentScene * 20 + coinCount;
		} else {
			_exp = enemyCount * 2 + coinCount;
		}
		Config.addExp (_exp);
		MyGamePlayService.reportScore (Config.getExp());
	}

	private void _showStarDelay ()
	{
		// Called every 0.5 s from 2 s; stars must hold at least _starNum entries.
		stars [_starNumIndex].SetActive (true);
		SoundManager.getInstance ().playCollectGold ();
		_starNumIndex++;
		if (_starNumIndex >= _starNum) {
			CancelInvoke ("_showStarDelay");
		}
	}

	public void showScorePanel (bool isWin = false)
	{
		scorePanel.SetActive (true);
		if (isWin) {
			scoreTitleTxt.color = Color.white;
			scoreTitleTxt.text = Lang.instance.getText ("mission_cleared");
			nextBtn.SetActive (true);
			replayBtn.SetActive (false);
			starArea.SetActive (true);
			// Stars are computed first because the bonus uses _starNum.
			_calculateTheStars ();
			_calculateTheExp (true);
			_calculateTheBonusCoin (true);
			InvokeRepeating ("_showStarDelay", 2, 0.5f);
			// Fires just after the last star: with 3 stars they show at 2, 2.5 and 3 s, and this
			// runs at 3.2 s.
			Invoke ("_showAdsOrGiftBox", 1.7f + 0.5f * _starNum);
		} else {
			scoreTitleTxt.color = Color.red;
			scoreTitleTxt.text = Lang.instance.getText ("mission_fail");
			nextBtn.SetActive (false);
			replayBtn.SetActive (true);
			starArea.SetActive (false);
			_calculateTheExp (false);
			_calculateTheBonusCoin (false);
			Invoke ("_showAdsOrGiftBox", 1.7f);
		}
		// Totals are added and saved at once; the timed calls below only reveal text.
		totalCoin += coinCount;
		totalCoin += coinBonus;
		saveTotalCoinToRef ();
		Invoke ("_updateKillUI", 0.4f);
		Invoke ("_updateBonusUI", 0.7f);
		Invoke ("_updateCoinUI", 1.0f);
		Invoke ("_updateCoinTotal", 1.3f);
		Invoke ("_updateExpUI", 1.6f);
	}

	private void _showAdsOrGiftBox ()
	{
		// Example: a play count of 5 gives 4, which is even and above 1, so the gift panel opens
		// unless already rated; a count of 4 gives 3 and an ad.
		int numOfPlay = Config.getNumOfPlay () - 1;
		if (numOfPlay > 1 && (numOfPlay % 2 == 0) && !Config.getRatedForGift ()) {
			Config.setRateGiftAvailable (true);
			showGiftBoxPanel ();
		} else {
			AdsManager.showAds ();
		}
	}

	private void _updateExpUI ()
	{
		SoundManager.getInstance ().playCoin ();
		// The custom format groups the last three digits: 12345 shows as 12 345.
		expTxt.text = _exp.ToString ("### ###");
		if (Lang.instance.getLangCode () == "ar") {
			Lang.instance.fixTextArabic (expTxt, _exp);
		}
	}

	private void _updateBonusUI ()
	{
		SoundManager.getInstance ().playCoin ();
		// D1 prints at least one digit.
		bonusTxt.text = coinBonus.ToString ("D1");
		if (Lang.instance.getLangCode () == "ar") {
			Lang.instance.fixTextArabic (bonusTxt, coinBonus);
		}
	}

	private void _updateKillUI ()
	{
		SoundManager.getInstance ().playCoin ();
		scoreKillTxt.text = enemyCount.ToString ();
		if (Lang.instance.getLangCode () == "ar") {
			Lang.instance.fixTextArabic (scoreKillTxt, enemyCount);
		}
	}

	private void _updateCoinUI ()
	{
		SoundManager.getInstance ().playCoin ();
		scoreCoinTxt.text = coinCount.ToString ();
		if (Lang.instance.getLangCode () == "ar") {
			Lang.instance.fixTextArabic (scoreCoinTxt, coinCount);
		}
	}

	private void _updateCoinTotal ()
	{
		SoundManager.getInstance ().playCoin ();
		scoreScoreTxt.text = totalCoin.ToString ("### ###");
		if (Lang.instance.getLangCode () == "ar") {
			Lang.instance.fixTextArabic (scoreScoreTxt, totalCoin);
		}
	}

	public void showGiftBoxPanel ()
	{
		SoundManager.getInstance ().playCollectDiamond ();
		giftBoxPanel.SetActive (true);
	}

	public void increaseEnemy (int val = 1)
	{
		enemyCount += val;
		updateEnemyUI ();
	}

	public void showCoins (Vector3 pos, int num = 1)
	{
		Vector3 medVector = new Vector3 (0.3f, 0, 0);
		Vector3 medVector2 = new Vector3 (0, 0.3f, 0);
		// Layouts: 1 coin at pos; 2 split 0.3 above and below; 3 adds one to the right; 4 adds one
		// to the left; 5 is a wider cross at 0.6 plus the centre. Any other num spawns nothing.
		switch (num) {
		case 1:
			Instantiate (coinObject, pos, Quaternion.identity);
			break;
		case 2:
			Instantiate (coinObject, pos - medVector2, Quaternion.identity);
			Instantiate (coinObject, pos + medVector2, Quaternion.identity);
			break;
		case 3:
			Instantiate (coinObject, pos - medVector2, Quaternion.identity);
			Instantiate (coinObject, pos + medVector2, Quaternion.identity);
			Instantiate (coinObject, pos + medVector, Quaternion.identity);
			break;
		case 4:
			Instantiate (coinObject, pos - medVector2, Quaternion.identity);
			Instantiate (coinObject, pos + medVector2, Quaternion.identity);
			Instantiate (coinObject, pos + medVector, Quaternion.identity);
			Instantiate (coinObject, pos - medVector, Quaternion.identity);
			break;
		case 5:
			Instantiate (coinObject, pos - medVector2 * 2, Quaternion.identity);
			Instantiate (coinObject, pos + medVector2 * 2, Quaternion.identity);
			Instantiate (coinObject, pos + medVector * 2, Quaternion.identity);
			Instantiate (coinObject, pos - medVector * 2, Quaternion.identity);
			Instantiate (coinObject, pos, Quaternion.identity);
			break;
		}
	}

	private void updateEnemyUI ()
	{
		txtEnemy.text = enemyCount.ToString ();
		if (Lang.instance.getLangCode () == "ar") {
			Lang.instance.fixTextArabic (txtEnemy, enemyCount);
		}
	}

	public void increaseCoin (int val = 1)
	{
		SoundManager.getInstance ().playCoin ();
		coinCount += val;
		updateCoinUI ();
	}

	private void updateCoinUI ()
	{
		txtCoin.text = coinCount.ToString ();
		if (Lang.instance.getLangCode () == "ar") {
			Lang.instance.fixTextArabic (txtCoin, coinCount);
		}
	}
}

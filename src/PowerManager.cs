/*
 * Holds the player's life and power as integers, keeps their bars and "current / max" labels in
 * step, and shows or hides the boss life bar. Start takes both maxima from WeaponRefManager, fills
 * both to full, then adds powerRestoreStep to power once a second while the game is playing.
 * Callers spend power with decreasePower and take damage with decreaseLife, and each change
 * rescales a bar image on X and rewrites its label.
 */
using UnityEngine;
using UnityEngine.UI;

public class PowerManager : MonoBehaviour
{
	/// <summary>
	/// Single live copy: Awake keeps the first instance and destroys the GameObject of any later
	/// one.
	/// </summary>
	public static PowerManager instance = null;
	public Image lifeLine;
	public Image powerLine;
	public Image bossLife;
	public Image bossLifeBg;
	public Image bossLifeIcon;
	public Text lifeTxt;
	public Text powerTxt;
	public GameObject versusIcon;
	private int currentPower;
	private int currentLife;
	public int powerRestoreStep;
	/// <summary>
	/// These defaults only hold until Start replaces both from WeaponRefManager.
	/// </summary>
	private int maxPower = 200;
	private int maxLife = 100;

	// Use this for initialization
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
		setupCharacterPower (WeaponRefManager.getCurrentCharacterEquipped ());
		// refill must follow setupCharacterPower, or the bars fill to the default maxima.
		refill ();
		InvokeRepeating ("autoRestorePower", 1, 1);
		int currentScene = Config.currentScene + 1;
		// The index is shifted by one, so scene 0 loads the sprite bossavatar1.
		bossLifeIcon.sprite = Resources.Load ("bossavatar/bossavatar" + currentScene, typeof(Sprite)) as Sprite;
	}

	public static PowerManager getInstance ()
	{
		return instance;
	}

	public void initPower ()
	{
	}

	public void setupCharacterPower (int characterIndex)
	{
		maxPower = WeaponRefManager.getCurrentPowerValue ();
		maxLife = WeaponRefManager.getCurrentHealthValue ();
	}

	public int getCurrentPower ()
	{
		return currentPower;
	}

	private void autoRestorePower ()
	{
		// Clamped at maxPower: with max 200, step 15 and 190 power, one tick gives 205, which is
		// cut back to 200.
		if (Config.isPlayingGame () && currentPower < maxPower) {
			currentPower += powerRestoreStep;
			if (currentPower > maxPower)
				currentPower = maxPower;
			updateUIPower ();
		}
	}

	public void refill ()
	{
		currentPower = maxPower;
		currentLife = maxLife;
		updateUI ();
	}

	public void refillPower ()
	{
		currentPower = maxPower;
		updateUIPower ();
	}

	public void refillLife ()
	{
		currentLife = maxLife;
		updateUILife ();
	}

	public void setBossLife (float lifeVal)
	{
		// lifeVal is used directly as the bar's X scale, so 0.5 draws it half wide; exactly 0
		// hides the whole boss display.
		if (lifeVal == 0) {
			bossLife.enabled = false;
			bossLifeBg.enabled = false;
			bossLifeIcon.enabled = false;
			versusIcon.SetActive (false);
			return;
		} else {
			bossLife.enabled = true;
			bossLifeBg.enabled = true;
			bossLifeIcon.enabled = true;
			bossLife.transform.localScale = new Vector3 (lifeVal, 1, 1);
			versusIcon.SetActive (true);
		}

	}

	public bool decreasePower (int val)
	{
		// All or nothing: a cost above the current power changes nothing and returns false.
		if (val <= currentPower) {
			currentPower -= val;
			updateUIPower ();
			return true;
		} else {
			return false;
		}

	}

	public bool decreaseLife (int val)
	{
		SoundManager.getInstance ().playMetalHit ();
		// A hit equal to the remaining life leaves it at 0 and returns true; only a larger hit
		// calls endGame(false), and it leaves life unchanged.
		if (val <= currentLife) {
			currentLife -= val;
			updateUILife ();
			Player.getInstance ().hurtMeEffect ();
			return true;
		} else {
			SoundManager.getInstance ().playExploise ();
			GameManager.getInstance ().endGame (false);
			return false;
		}
	}

	public void updateUI ()
	{
		updateUILife ();
		updateUIPower ();
	}

	public void updateUILife ()
	{
		// The cast to float comes before the division, so 50 of 100 gives 0.5 rather than integer
		// 0.
		float valX = (float)currentLife / maxLife;
		lifeLine.transform.localScale = new Vector3 (valX, 1, 1);
		lifeTxt.text = currentLife.ToString () + " / " + maxLife;
		if (Lang.instance.getLangCode () == "ar") {
			lifeTxt.text = Lang.instance.fixNumber (currentLife.ToString () + " / " + maxLife);
		}
	}

	public void updateUIPower ()
	{
		float valX = (float)currentPower / maxPower;
		powerLine.transform.localScale = new Vector3 (valX, 1, 1);
		powerTxt.text = currentPower.ToString () + " / " + maxPower;
		if (Lang.instance.getLangCode () == "ar") {
			powerTxt.text = Lang.instance.fixNumber (currentPower.ToString () + " / " + maxPower);
		}
	}
}

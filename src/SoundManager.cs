/*
 * Central audio player. A single instance holds the clips and reads the sound and music switches
 * from PlayerPrefs. It plays effects only while sound is on and background tracks only while music
 * is on. Other code reaches it through getInstance, which loads one if none exists yet, and switch
 * changes are saved back as "on" or "off".
 */
using UnityEngine;


public class SoundManager: MonoBehaviour
{
	// singleton
	public static SoundManager instance = null;
	
	// main background
	public AudioSource background;
	public AudioSource background1;

	// shoot
	public AudioSource shot1;
	public AudioSource shot2;

	// player prepower
	public AudioSource prepower;

	// moon cut
	public AudioSource mooncut;

	// player death exploise
	public AudioSource exploise;

	// fastFly when coming
	public AudioSource fastfly;

	// enemy collide to player
	public AudioSource enemyTouch;

	// enemy fire
	public AudioSource enemyFire1;
	public AudioSource metalhit;
	public AudioSource gotgift;

	// collect coin
	public AudioSource coin;

	// gaent fireflyBoss
	public AudioSource fireFly;

	// buy stuff
	public AudioSource collectDiamond;
	public AudioSource collectGold;

	// warning
	public AudioSource warningAlarm;

	// check on/off
	private bool _isInitSound;
	public bool  isSound = true;
	public bool  isMusic = true;
	
	
	void Awake()
	{
		// Keeps the first instance; any later copy destroys its whole GameObject.
		if (instance == null)
			instance = this;
		else
		if (instance != this)
			Destroy(gameObject);
	}

	void Start ()
	{
		initSound ();
	}

	public static SoundManager getInstance ()
	{
		// Falls back to whatever Loader returns when no Awake has set an instance yet.
		if (instance == null) {
			instance = Loader.getInstance ().loadSoundManager ();
		}
		return instance;
	}

	public void initSound ()
	{
		string soundOn = PlayerPrefs.GetString ("sound_on", "empty");
		// A missing key reads as "empty", so sound defaults to on; only a stored value other than
		// "on" turns it off.
		if (soundOn == "empty" || soundOn == "on") {
			isSound = true;
		} else {
			isSound = false;
		}
		
		string musicOn = PlayerPrefs.GetString ("music_on", "empty");
		if (musicOn == "empty" || musicOn == "on") {
			isMusic = true;
		} else {
			isMusic = false;
		}
		
		_isInitSound = true;
	}

	public void toggleSound (bool onOff)
	{
		isSound = onOff;
		if (isSound) {
			PlayerPrefs.SetString ("sound_on", "on");
		} else {
			PlayerPrefs.SetString ("sound_on", "off");
		}
	}

	public void toggleMusic (bool onOff)
	{
		isMusic = onOff;
		if (isMusic) {
			PlayerPrefs.SetString ("music_on", "on");
			// Turning music on always starts the second track, whichever track was playing before.
			playBgMusic (1);
		} else {
			PlayerPrefs.SetString ("music_on", "off");
			pauseBgMusic ();
		}
	}

	public void playBgMusic (int mIndex = 0)
	{
		// Another object can ask for music before this Start runs, so the switches are read here
		// first.
		if (! _isInitSound) {
			initSound ();
		}
		if (isMusic) {
			// Index 0 picks background and any other value picks background1; the other track is
			// stopped first so the two never overlap.
			if (mIndex == 0) {
				if (background1.isPlaying) {
					background1.Stop ();
				}
				background.Play ();
			} else {
				if (background.isPlaying) {
					background.Stop ();
				}
				background1.Play ();
			}
		}
	}

	public void pauseBgMusic ()
	{
		// Pauses rather than stops, and ignores isMusic, so it acts whatever the switch says.
		if (background.isPlaying) {
			background.Pause ();
		}
		if (background1.isPlaying) {
			background1.Pause ();
		}
	}

	public void playFire (int shotNum = 0)
	{
		if (isSound) {
			// Only 1 selects shot2; every other number plays shot1.
			switch (shotNum) {
			case 0:
			default:
				shot1.Play ();
				break;
			case 1:
				shot2.Play ();
				break;
			}
		}
	}

	public void playFastFly ()
	{
		if (isSound) {
			fastfly.Play ();
		}
	}

	public void playPrepower ()
	{
		if (isSound) {
			prepower.Play ();
		}
	}

	public void playCollectDiamond ()
	{
		if (isSound) {
			collectDiamond.Play ();
		}
	}

	public void playCollectGold ()
	{
		if (isSound) {
			collectGold.Play ();
		}
	}

	public void playMoonCut ()
	{
		if (isSound) {
			mooncut.Play ();
		}
	}

	public void playExploise ()
	{
		if (isSound) {
			exploise.Play ();
		}
	}

	public void playEnemyTouch ()
	{
		if (isSound) {
			enemyTouch.Play ();
		}
	}

	public void playEnemyFire (int fireNum = 1)
	{
		// fireNum is not read; enemyFire1 always plays.
		if (isSound) {
			enemyFire1.Play ();
		}
	}

	public void playMetalHit ()
	{
		if (isSound) {
			metalhit.Play ();
		}
	}

	public void playGotGift ()
	{
		if (isSound) {
			gotgift.Play ();
		}
	}

	public void playCoin ()
	{
		if (isSound) {
			coin.Play ();
		}
	}

	public void playFireFly ()
	{
		if (isSound) {
			fireFly.Play ();
		}
	}

	public void playWarning ()
	{
		if (isSound) {
			warningAlarm.Play ();
		}
	}

	public void stopWarning ()
	{
		// Not gated by isSound, so an alarm started before sound was switched off can still be
		// stopped.
		if (warningAlarm.isPlaying) {
			warningAlarm.Stop ();
		}
	}
}

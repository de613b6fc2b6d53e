/*
 * Timer-driven scene with three free-ship prefabs; after the boss warning and opening gifts it
 * waits 15 s, then repeats gifts every 5 s from 10 s, ships every 7, 5 and 8 s, and asteroids on
 * the top, bottom and both-halves timers.
 */
using UnityEngine;

public class SceneSetup5 : SceneSetup
{
	public GameObject freeship2Prefab;
	public GameObject freeship3Prefab;

	// Use this for initialization
	void Start ()
	{
		startScene ();
	}

	public override void startScene ()
	{
		prepareToShowBoss ();
		initFirstWeaponGunLevelGift ();
		Invoke ("startOtherSmallEnemies", 15);
		InvokeRepeating ("timerGiftBox", 5, giftBoxShowRepeatRate);
	}

	public override void startOtherSmallEnemies ()
	{
		// offsetTime 4 starts each asteroid timer one second later than in SceneSetup4, so top
		// begins at 5 s.
		float offsetTime = 4;
		InvokeRepeating ("randomGift", 10, 5);
		InvokeRepeating ("startFreeShip", 5, 7);
		InvokeRepeating ("startFreeShip2", 4, 5);
		InvokeRepeating ("startFreeShip3", 8, 8);
		InvokeRepeating ("randomAsteroidTop", offsetTime + 1, 1);
		InvokeRepeating ("randomAsteroidBottom", offsetTime + 5, 3);
		InvokeRepeating ("randomAsteroidBoth", offsetTime + 2, 4);
	}

	public override void startFreeShip ()
	{
		if (!Config.isPlayingGame ())
			return;
		Instantiate (freeShip);
	}

	public void startFreeShip2 ()
	{
		if (!Config.isPlayingGame ())
			return;	
		Instantiate (freeship2Prefab);
	}

	public void startFreeShip3 ()
	{
		if (!Config.isPlayingGame ())
			return;	
		Instantiate (freeship3Prefab);
	}

}

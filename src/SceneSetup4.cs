/*
 * Timer-driven scene with two free-ship kinds and dense asteroids: top every 1 s from 4 s, bottom
 * every 3 s from 8 s, and both-halves every 4 s from 5 s.
 */
using UnityEngine;

public class SceneSetup4 : SceneSetup
{
	public GameObject freeship2Prefab;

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
		float offsetTime = 3;
		InvokeRepeating ("randomGift", 10, 5);
		InvokeRepeating ("startFreeShip", 5, 7);
		InvokeRepeating ("startFreeShip2", 4, 5);
		InvokeRepeating ("randomAsteroidTop", offsetTime + 1, 1);
		InvokeRepeating ("randomAsteroidBottom", offsetTime + 5, 3);
		InvokeRepeating ("randomAsteroidBoth", offsetTime + 2, 4);
	}

	/// <summary>
	/// One unlevelled ship per call.
	/// </summary>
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
}

/*
 * Timer-driven scene with three free-ship prefabs and asteroids from the top half from 4 s and the
 * bottom half from 8 s, both every 3 s, with no both-halves stream.
 */
using UnityEngine;

public class SceneSetup8 : SceneSetup
{
	public GameObject freeship2Prefab;
	public GameObject freeship3Prefab;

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
		InvokeRepeating ("startFreeShip3", 8, 8);
		InvokeRepeating ("randomAsteroidTop", offsetTime + 1, 3);
		InvokeRepeating ("randomAsteroidBottom", offsetTime + 5, 3);
	}

	/// <summary>
	/// Spawns one ship with no level set.
	/// </summary>
	public override void startFreeShip ()
	{
		if (!Config.isPlayingGame ())
			return;
		Instantiate (freeShip);
	}

	/// <summary>
	/// Only removes the current wave; waveIndex and the next wave are left alone.
	/// </summary>
	public override void nextWave ()
	{
		Destroy (enemyWaveInstance.gameObject);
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

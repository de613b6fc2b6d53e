/*
 * Replaces waves with steady timers: after the boss warning and opening gifts, it waits 15 seconds
 * and then repeatedly spawns gifts, three free-ship prefabs and asteroids, and nextWave only
 * removes the current wave.
 */
using UnityEngine;

public class SceneSetup10 : SceneSetup
{
	public GameObject freeship2Prefab;
	public GameObject freeship3Prefab;

	private int countSecToShowBoss;

	void Start ()
	{
		startScene ();
	}

	public override void startScene ()
	{
		prepareToShowBoss ();
		// Gifts are dropped at once, before the delayed spawners start.
		initFirstWeaponGunLevelGift ();
		Invoke ("startOtherSmallEnemies", 15);
		InvokeRepeating ("timerGiftBox", 5, giftBoxShowRepeatRate);
	}

	public override void startOtherSmallEnemies ()
	{
		// offsetTime shifts the asteroid timers: top starts at 4 s and both-halves at 5 s, each
		// every 3 s.
		float offsetTime = 3;
		InvokeRepeating ("randomGift", 10, 5);
		InvokeRepeating ("startFreeShip", 5, 7);
		InvokeRepeating ("startFreeShip2", 4, 5);
		InvokeRepeating ("startFreeShip3", 8, 8);
		InvokeRepeating ("randomAsteroidTop", offsetTime + 1, 3);
		InvokeRepeating ("randomAsteroidBoth", offsetTime + 2, 3);
	}

	/// <summary>
	/// One unlevelled ship per tick, unlike the base version.
	/// </summary>
	public override void startFreeShip ()
	{
		if (!Config.isPlayingGame ())
			return;
		Instantiate (freeShip);
	}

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

	private void showBoss ()
	{
		if (!Config.isPlayingGame ())
			return;	
		countSecToShowBoss++;
		if (countSecToShowBoss >= 60) {
			prepareToShowBoss ();
			CancelInvoke ("showBoss");
		}
		switch (countSecToShowBoss) {
		case 10:
			startEnemyWaveNum (1);
			break;
		case 30:
			startEnemyWaveNum (2);
			break;
		case 50:
			startEnemyWaveNum (3);
			break;
		case 60:
			startEnemyWaveNum (4);
			break;
		default:
			break;
		}
	}
}

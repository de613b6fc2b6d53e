/*
 * Base spawn director for a level: startScene shows the boss warning and spawns the boss 5 seconds
 * later, starts enemy waves after 10 seconds, and drops a gift box every giftBoxShowRepeatRate
 * seconds from the 5th second. Waves advance through nextWave until waveIndex passes maxWave,
 * while free ships, asteroids and gifts spawn just past Config.vTopRight.x at random heights.
 * giftIndex is shared state that picks each gift's type, so the order of gift calls decides which
 * types appear.
 */
using UnityEngine;

public class SceneSetup : MonoBehaviour
{
	public GameObject[] asteroidPrefabs;
	public EnemyWave enemyWave;
	public EnemyFreeShip freeShip;
	public BoxGift boxGift;
	public Boss boss;
	protected EnemyWave enemyWaveInstance;
	protected int waveIndex = 0;
	protected int maxWave;
	protected int giftIndex = 0;
	public int firstInitWeaponLevel = 5;
	public float giftBoxShowRepeatRate = 5;
	
	public virtual void startScene ()
	{
		prepareToShowBoss ();
		Invoke ("startOtherSmallEnemies", 10);
		InvokeRepeating ("timerGiftBox", 5, giftBoxShowRepeatRate);
	}

	public void timerGiftBox ()
	{
		Vector3 playerPos = Player.getInstance ().transform.position;
		// Fixed X of 15 at the player's current height and depth.
		Vector3 viewPos = new Vector3 (15, playerPos.y, playerPos.z);
		initGift (viewPos);
	}

	public virtual void startOtherSmallEnemies ()
	{
		enemyWaveInstance = Instantiate (enemyWave);
		maxWave = enemyWaveInstance.getMaxWave ();
		enemyWaveInstance.initEnemies (waveIndex);
		
		// Guard so each new wave does not add another asteroid schedule on top of the running one.
		if (!IsInvoking ("randomAsteroidBoth")) {
			InvokeRepeating ("randomAsteroidBoth", 3, 6);
		}
		
	}

	public virtual void startEnemyWaveNum (int waveNum)
	{
		enemyWaveInstance = Instantiate (enemyWave);
		enemyWaveInstance.initEnemies (waveNum);			
	}

	public virtual void startFreeShip ()
	{
		if (!Config.isPlayingGame ())
			return;
		EnemyFreeShip ship;
		int numOfShip = 0;
		// One ship normally; once waveIndex reaches maxWave the loop runs for i = 0..2, spawning
		// three.
		if (waveIndex >= maxWave) {
			numOfShip = 2;
		}
		for (int i = 0; i <= numOfShip; i++) {
			ship = Instantiate (freeShip);
			// Level by progress: waveIndex 3 or 4 gives level 1, 5 and above gives level 2, and
			// lower values leave the prefab's level.
			if (waveIndex > 4) {
				ship.setLevel (2);
			} else if (waveIndex > 2) {
				ship.setLevel (1);
			}
		}
		
	}

	public virtual void nextWave ()
	{
		waveIndex++;
		// With maxWave 3, calls raise waveIndex to 1, 2 and 3 and each swaps in a new wave; the
		// fourth call only bumps the counter.
		if (waveIndex <= maxWave) {
			Destroy (enemyWaveInstance.gameObject);
			startOtherSmallEnemies ();
		}
	}

	public void prepareToShowBoss ()
	{
		GameManager.getInstance ().showWarningPanel ();
		Invoke ("displayTheBoss", 5);
	}

	public void displayTheBoss ()
	{
		Instantiate (boss);
		SoundManager.getInstance ().playMoonCut ();
	}

	public EnemyWave getEnemyWave ()
	{
		return enemyWaveInstance;
	}

	public void initFirstWeaponGunLevelGift ()
	{
		// giftIndex is zeroed after each gift so all firstInitWeaponLevel opening gifts take type
		// 2; then it jumps to 4, the first index of the cycling range.
		for (int i = 0; i < firstInitWeaponLevel; i ++) {
			startFreeGift ();
			giftIndex = 0;
		}
		giftIndex = 4;
	}

	public virtual void initGift (Vector3 pos, int gIndex = 0)
	{
		BoxGift bGift = Instantiate (boxGift, pos, Quaternion.identity);
		// Indexes up to 3 give type 2; from 4 the type is (giftIndex + 2) % 3, so indexes 4, 5 and
		// 6 give types 0, 1 and 2.
		if (giftIndex <= 3) {
			bGift.setType (2);
		} else {
			bGift.setType ((giftIndex + 2) % 3);
		}
		
		giftIndex++;
	}

	protected void randomAsteroidTop ()
	{
		if (!Config.isPlayingGame ())
			return;
		// The int Range never returns its max, so the index stays inside the array.
		int asteroidIndex = Random.Range (0, asteroidPrefabs.Length);
		// Top half: Y runs from the top edge down to 0, and X lies 2 to 10 units beyond
		// vTopRight.x.
		float posYRand = Random.Range (Config.vTopLeft.y, 0);
		float posXRand = Config.vTopRight.x + Random.Range (2f, 10f);
		Instantiate (asteroidPrefabs [asteroidIndex], new Vector3 (posXRand, posYRand, 0), Quaternion.identity);
	}

	protected void randomAsteroidBottom ()
	{
		if (!Config.isPlayingGame ())
			return;
		int asteroidIndex = Random.Range (0, asteroidPrefabs.Length);
		float posYRand = Random.Range (Config.vBottomLeft.y, 0);
		float posXRand = Config.vTopRight.x + Random.Range (2f, 10f);
		Instantiate (asteroidPrefabs [asteroidIndex], new Vector3 (posXRand, posYRand, 0), Quaternion.identity);
	}

	protected void randomAsteroidMiddle ()
	{
		if (!Config.isPlayingGame ())
			return;
		int asteroidIndex = Random.Range (0, asteroidPrefabs.Length);
		float posYRand = Random.Range (Config.vTopLeft.y / 2, Config.vBottomLeft.y / 2);
		float posXRand = Config.vTopRight.x + Random.Range (2f, 10f);
		Instantiate (asteroidPrefabs [asteroidIndex], new Vector3 (posXRand, posYRand, 0), Quaternion.identity);
	}

	protected void randomAsteroidBoth ()
	{	
		if (!Config.isPlayingGame ())
			return;
		int asteroidIndex = Random.Range (0, asteroidPrefabs.Length);
		float posYRand = Random.Range (Config.vTopLeft.y, Config.vBottomLeft.y);
		float posXRand = Config.vTopRight.x + Random.Range (2f, 10f);
		Instantiate (asteroidPrefabs [asteroidIndex], new Vector3 (posXRand, posYRand, 0), Quaternion.identity);
	}

	public void randomGift ()
	{
		if (!Config.isPlayingGame ())
			return;
		// The call that cancels still drops its gift, so the last gift comes at giftIndex 15 or
		// above.
		if (giftIndex >= 15)
			CancelInvoke ("randomGift");
		float posYRand = Random.Range (Config.vTopLeft.y, Config.vBottomLeft.y);	
		float posXRand = Config.vTopRight.x + Random.Range (2f, 10f);
		initGift (new Vector3 (posXRand, posYRand, -1.0f));
	}

	public virtual void startFreeGift ()
	{
		float posYRand = Random.Range (Config.vTopLeft.y, Config.vBottomLeft.y);	
		float posXRand = Config.vTopRight.x + Random.Range (2f, 10f);
		initGift (new Vector3 (posXRand, posYRand, -1.0f));
	}
}

/*
 * Base auto-fire weapon. startFireShotAuto puts fireShot on a repeating timer, and fireShot spawns
 * a bullet pattern chosen by weaponLevel at the player's spawn points. upgradeWeapon raises the
 * level and then restarts the timer at a matching interval. The spawn points are read from the
 * player in Start, so firing needs Start to have run first. Subclasses override initBullet,
 * fireShot and upgradeWeapon to change the sound, the pattern and the pacing.
 */
using UnityEngine;

public class PlayerWeapon : MonoBehaviour
{
	protected Transform[] spaws;
	protected int weaponLevel;
	public BulletController shotPrefab;

	/// <summary>
	/// Seconds between shots for each fast level; any level above 3 reuses the last value, 0.2 s.
	/// </summary>
	protected float[] shotSpeeds = {0.5f, 0.4f, 0.3f, 0.2f};

	public int power;
	
	void Start ()
	{
		spaws = Player.getInstance ().getSpaws ();
	}

	public void startFireShotAuto (int fastLevel = 0)
	{
		float fastTime;
		if (fastLevel > shotSpeeds.Length - 1) {
			fastTime = shotSpeeds [shotSpeeds.Length - 1];
		} else {
			fastTime = shotSpeeds [fastLevel];
		}
		// Cancelling first makes a repeated call replace the timer instead of stacking a second
		// one; the first shot then comes a full interval later, e.g. 0.3 s for fastLevel 2.
		CancelInvoke ("fireShot");
		InvokeRepeating ("fireShot", fastTime, fastTime);
	}

	public virtual void stopFire ()
	{
		// Cancels every pending Invoke on this component, not only fireShot.
		CancelInvoke ();
	}

	public virtual void initBullet (Vector3 pos, int level = 0)
	{
		SoundManager.getInstance ().playFire ();
		BulletController bc = Instantiate (shotPrefab, pos, Quaternion.identity);
		bc.setLevel (level);
	}

	public int getWeaponPower ()
	{
		return power;
	}

	//General level for all weapons
	public virtual void fireShot ()
	{
		if (!Config.isPlayingGame ()) {
			return;
		}
		// Levels 0–1 fire one bullet, 2–3 two, 4–5 three, 6–7 five and 8 or more seven. Within
		// each pair the odd level fires bullet level 1, and level 10 and above keep the level-9
		// pattern.
		switch (weaponLevel) {
		case 0:
			initBullet (spaws [0].position, 0);
			break;
		case 1:
			initBullet (spaws [0].position, 1);
			break;
		case 2:
			initBullet (spaws [1].position, 0);
			initBullet (spaws [0].position, 0);
			break;
		case 3:
			initBullet (spaws [1].position, 1);
			initBullet (spaws [0].position, 1);
			break;
		case 4:
			initBullet (spaws [1].position, 0);
			initBullet (spaws [0].position, 0);
			initBullet (spaws [2].position, 0);
			break;
		case 5:
			initBullet (spaws [1].position, 1);
			initBullet (spaws [0].position, 1);
			initBullet (spaws [2].position, 1);
			break;
		case 6:
			initBullet (spaws [0].position, 0);
			initBullet (spaws [1].position, 0);
			initBullet (spaws [2].position, 0);
			initBullet (spaws [3].position, 0);
			initBullet (spaws [4].position, 0);
			break;
		case 7:
			initBullet (spaws [0].position, 1);
			initBullet (spaws [1].position, 1);
			initBullet (spaws [2].position, 1);
			initBullet (spaws [3].position, 1);
			initBullet (spaws [4].position, 1);
			break;
		case 8:
			initBullet (spaws [0].position, 0);
			initBullet (spaws [1].position, 0);
			initBullet (spaws [2].position, 0);
			initBullet (spaws [3].position, 0);
			initBullet (spaws [4].position, 0);
			initBullet (spaws [5].position, 0);
			initBullet (spaws [6].position, 0);
			break;
		case 9:
			initBullet (spaws [0].position, 1);
			initBullet (spaws [1].position, 1);
			initBullet (spaws [2].position, 1);
			initBullet (spaws [3].position, 1);
			initBullet (spaws [4].position, 1);
			initBullet (spaws [5].position, 1);
			initBullet (spaws [6].position, 1);
			break;
		case 10:
		default:
			initBullet (spaws [0].position, 1);
			initBullet (spaws [1].position, 1);
			initBullet (spaws [2].position, 1);
			initBullet (spaws [3].position, 1);
			initBullet (spaws [4].position, 1);
			initBullet (spaws [5].position, 1);
			initBullet (spaws [6].position, 1);
			break;
		}
	}

	//default upgrade
	public virtual void upgradeWeapon ()
	{
		// The increment comes before the switch, so each case is the new level. Reaching 7 sets a
		// 0.2 s interval, and 10 or more asks for fast level 4, which is clamped to 0.2 s.
		weaponLevel++;
		//auto fire level
		switch (weaponLevel) {
		case 0:
		case 2:
		case 4:
			startFireShotAuto (1);
			break;
		case 1:
		case 3:
		case 5:
			startFireShotAuto (2);
			break;
		case 6:
		case 8:
			startFireShotAuto (2);
			break;
		case 7:
		case 9:
			startFireShotAuto (3);
			break;
		case 10:
		default:
			startFireShotAuto (4);
			break;
		}
	}

	public int getWeaponLevel ()
	{
		return weaponLevel;
	}
}

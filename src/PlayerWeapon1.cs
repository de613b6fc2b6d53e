/*
 * Weapon variant with its own shot sound. Its pattern moves to bullet level 2 from level 3 on, and
 * its upgrades also shift the inherited power field, which getWeaponPower returns. fireShot
 * returns early outside active play, and each upgrade restarts the fire timer through
 * startFireShotAuto.
 */
using UnityEngine;

public class PlayerWeapon1 : PlayerWeapon
{
	public override void initBullet (Vector3 pos, int level = 0)
	{
		// Plays the second shot sound once for each bullet spawned.
		SoundManager.getInstance ().playFire (1);
		BulletController bc = Instantiate (shotPrefab, pos, Quaternion.identity);
		bc.setLevel (level);
	}
	//different level spec from basic PlayerWeapon
	public override void fireShot ()
	{
		if (!Config.isPlayingGame ()) {
			return;
		}
		
		// Levels 3 and 4, and likewise 5 and 6, give identical patterns. Level 7 widens to five
		// bullets but drops back to bullet level 1.
		switch (weaponLevel) {
		case 0:
			initBullet (spaws [0].position, 0);
			break;
		case 1:
			initBullet (spaws [0].position, 1);
			break;
		case 2:
			initBullet (spaws [1].position, 1);
			initBullet (spaws [0].position, 1);
			break;
		case 3:
			initBullet (spaws [1].position, 2);
			initBullet (spaws [0].position, 2);
			break;
		case 4:
			initBullet (spaws [1].position, 2);
			initBullet (spaws [0].position, 2);
			break;
		case 5:
			initBullet (spaws [1].position, 2);
			initBullet (spaws [0].position, 2);
			initBullet (spaws [2].position, 2);
			break;
		case 6:
			initBullet (spaws [1].position, 2);
			initBullet (spaws [0].position, 2);
			initBullet (spaws [2].position, 2);
			break;
		case 7:
			initBullet (spaws [0].position, 1);
			initBullet (spaws [1].position, 1);
			initBullet (spaws [2].position, 1);
			initBullet (spaws [3].position, 1);
			initBullet (spaws [4].position, 1);
			break;
		case 8:
			initBullet (spaws [0].position, 2);
			initBullet (spaws [1].position, 2);
			initBullet (spaws [2].position, 2);
			initBullet (spaws [3].position, 2);
			initBullet (spaws [4].position, 2);
			break;
		case 9:
			initBullet (spaws [0].position, 2);
			initBullet (spaws [1].position, 2);
			initBullet (spaws [2].position, 2);
			initBullet (spaws [3].position, 2);
			initBullet (spaws [4].position, 2);
			break;
		case 10:
		default:
			initBullet (spaws [0].position, 2);
			initBullet (spaws [1].position, 2);
			initBullet (spaws [2].position, 2);
			initBullet (spaws [3].position, 2);
			initBullet (spaws [4].position, 2);
			initBullet (spaws [5].position, 2);
			initBullet (spaws [6].position, 2);
			break;
		}
	}

	//upgrade power to specifit level
	public override void upgradeWeapon ()
	{
		weaponLevel++;
		
		//power and fastFire upgrade
		switch (weaponLevel) {
		case 0:
		case 2:
			startFireShotAuto (1);
			break;
		case 1:
		case 3:
			power += 2;
			startFireShotAuto (1);
			break;
		case 4:
		case 5:
			startFireShotAuto (2);
			break;
		case 6:
		case 7:
			power -= 2;
			startFireShotAuto (3);
			break;
		case 8:
			power += 2;
			startFireShotAuto (2);
			break;
		case 9:
			startFireShotAuto (3);
			break;
		case 10:
		default:
			startFireShotAuto (4);
			break;
		}
	}
}

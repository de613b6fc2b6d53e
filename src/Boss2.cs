/*
 * Boss whose volley, every autoFireTime seconds, moves the target 2 units toward y 0 and fires
 * twice, half a second apart. Each shot is a rocket from spaw plus bullets from four other spawns.
 * It keeps the base Start, so it never sets Config.vBottomRight itself.
 */
using UnityEngine;
using UnityEngine.UI;

public class Boss2 : Boss
{
	public EnemyBulletController rocket;

	public Transform spaw3;
	public Transform spaw4;

	public override void autoFire ()
	{
		if (!Config.isPlayingGame ())
			return;
		
		Vector3 vDelta = new Vector3 (0, 2, 0); 

		if (target.y >= 0) {
			target -= vDelta;
		} else {
			target += vDelta;
		}

		for (int i = 0; i < 2; i++) {
			Invoke ("fire", i/2f);
		}
	}

	public override void fire ()
	{
		if (!Config.isPlayingGame ())
			return;
		SoundManager.getInstance ().playEnemyFire (1);
		SoundManager.getInstance ().playFireFly();

		Instantiate (rocket, spaw.position, spaw.rotation);
		Instantiate (bullet, spaw1.position, spaw.rotation);
		Instantiate (bullet, spaw2.position, spaw.rotation);
		Instantiate (bullet, spaw3.position, spaw.rotation);
		Instantiate (bullet, spaw4.position, spaw.rotation);
	}
}

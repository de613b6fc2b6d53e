/*
 * Base boss variant whose volley moves the target only 2 units vertically and fires each of its
 * five shots from three spawn points, all using spaw's rotation.
 */
using UnityEngine;

public class Boss1 : Boss
{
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

		for (int i = 0; i < 5; i++) {
			Invoke ("fire", i / 3f);
		}
	}

	public override void fire ()
	{
		if (!Config.isPlayingGame ())
			return;
		SoundManager.getInstance ().playEnemyFire (1);
		Instantiate (bullet, spaw.position, spaw.rotation);
		Instantiate (bullet, spaw1.position, spaw.rotation);
		Instantiate (bullet, spaw2.position, spaw.rotation);
	}
}

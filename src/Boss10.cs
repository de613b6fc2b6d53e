/*
 * Boss that starts aiming at x 17 and stores the screen's bottom-right corner in
 * Config.vBottomRight, the upper x bound for base autoPos. It runs three timers: repositioning, a
 * four-spawn bullet3 volley every autoFireTime seconds, and a single bullet from spaw every half
 * second.
 */
using UnityEngine;

public class Boss10 : Boss
{
	public EnemyBulletController bullet3;
	public Transform spaw3;
	public Transform spaw4;

	void Start ()
	{
		target = new Vector3 (17, 0, -1);

		Config.vBottomRight = getWorldVector3 (1, 0);

		InvokeRepeating ("autoPos", 1, autoPosTime);
		InvokeRepeating ("autoFire", autoFireTime, autoFireTime);
		InvokeRepeating ("autoFireChild", 1, 0.5f);

		currentLife = life;
	}

	public override void autoFire ()
	{
		if (!Config.isPlayingGame ())
			return;
		
		fire();
	}

	private void autoFireChild() {
		if (!Config.isPlayingGame ())
			return;
		Instantiate (bullet, spaw.position, spaw.rotation);
		SoundManager.getInstance().playEnemyFire(1);
	}

	public override void fire ()
	{
		if (!Config.isPlayingGame ())
			return;
		
		SoundManager.getInstance ().playFireFly ();

		Instantiate (bullet3, spaw1.position, spaw.rotation);
		Instantiate (bullet3, spaw2.position, spaw.rotation);
		Instantiate (bullet3, spaw3.position, spaw.rotation);
		Instantiate (bullet3, spaw4.position, spaw.rotation);
	}

	private Vector3 getWorldVector3(int x, int y) {
		// Viewport (1,0) is the bottom-right corner, taken at near clip plane depth.
		return Camera.main.ViewportToWorldPoint (new Vector3 (x,y, Camera.main.nearClipPlane));
	}
}

/*
 * Base boss that drifts toward a target re-picked every autoPosTime seconds at the player's
 * height. Every autoFireTime seconds it moves that target 4 units vertically toward y 0 and fires
 * five shots a third of a second apart. Weapon hits lower currentLife and update PowerManager's
 * boss bar. Reaching zero ends the game with true and awards enemy score. Timers invoke methods by
 * name, so subclass overrides of autoPos, autoFire and fire are the ones that run.
 */
using UnityEngine;

public class Boss : MonoBehaviour
{
	public float speed;
	public int life;
	public int power;

	public Transform spaw;
	public Transform spaw1;
	public Transform spaw2;
	public GameObject bullet;

	protected Vector3 target;
	protected Animator myanimator;
	protected int currentLife;

	public float autoPosTime = 4f;
	public float autoFireTime = 2f;

	void Start ()
	{
		InvokeRepeating ("autoPos", 1, autoPosTime);
		InvokeRepeating ("autoFire", autoFireTime, autoFireTime);
		// Health starts full each time the boss starts.
		currentLife = life;
	}
		
	void FixedUpdate ()
	{
		if (!Config.isPlayingGame ())
			return;
		float step = speed * Time.deltaTime;
		transform.position = Vector3.MoveTowards (transform.position, target, step);
	}

	public virtual void autoPos ()
	{
		// The base Start never sets Config.vBottomRight, so this x range uses whatever value is
		// already stored there.
		float pos_x = Random.Range (3f, Config.vBottomRight.x);
		float pos_y = Player.getInstance ().transform.position.y;
		target = new Vector3 (pos_x, pos_y, -1);
	}

	public virtual void autoFire ()
	{
		if (!Config.isPlayingGame ())
			return;

		Vector3 vDelta = new Vector3 (0, 4, 0); 
		// Moves the target toward the middle: a target y of 3 becomes -1, and y -2 becomes 2.
		if (target.y >= 0) {
			target -= vDelta;
		} else {
			target += vDelta;
		}

		for (int i = 0; i < 5; i++) {
			// Fires at delays of 0, 1/3, 2/3, 1 and 4/3 seconds.
			Invoke ("fire", i / 3f);
		}
	}

	public virtual void fire ()
	{
		if (!Config.isPlayingGame ())
			return;
		SoundManager.getInstance ().playEnemyFire (1);
		Instantiate (bullet, spaw.position, spaw.rotation);
	}

	void OnTriggerEnter2D (Collider2D other)
	{
		string tag = other.gameObject.tag;
		// Tags longer than 7 characters that start with "weapon" count as player weapon hits.
		// Damage is looked up from the player by the full tag.
		if (tag.Length > 7 && tag.Substring (0, 6) == "weapon") {
			int w_power = Player.getInstance ().getWeaponPower (other.gameObject.tag);
			currentLife -= w_power;
			if (currentLife <= 0) {
				EffectManager.instance.showBomp0 (transform.position);
				SoundManager.getInstance ().playExploise ();
				EffectManager.instance.showManyBomp (transform.position);
				triggerEndGame ();
			} else {
				// Fraction of health left: 30 of 100 gives 0.3 for the bar. The projectile is
				// destroyed only on a hit that does not kill.
				float per = currentLife / (float)life;
				PowerManager.getInstance ().setBossLife (per);
				playHurt ();
				SoundManager.getInstance ().playMetalHit ();
				gameObject.transform.position += Vector3.right / 2;
				Destroy (other.gameObject);
			}
		} else if (tag == "Player") {
			// The boss is removed, ending the level as won, only when decreaseLife reports that the
			// player was hurt.
			bool isHurt = PowerManager.getInstance ().decreaseLife (power);
			EffectManager.instance.showBomp0 (transform.position);
			if (isHurt) {
				triggerEndGame ();
			}
		}
	}

	private void playHurt ()
	{
		if (myanimator == null) {
			myanimator = GetComponent<Animator> ();
		}
		myanimator.SetTrigger ("hurt");
	}

	private void destroyMe ()
	{
		ScoreManager.getInstance ().increaseEnemy (10);
		Destroy (gameObject); 
	}

	protected void triggerEndGame ()
	{
		GameManager.getInstance ().endGame (true);
		destroyMe ();
	}
}

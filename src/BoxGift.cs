/*
 * A pickup that drifts left during play, stops otherwise, and is destroyed past the left edge.
 * When the Player touches it, it plays a sound, shows the reward effect, applies its type's reward
 * and is removed.
 */
using UnityEngine;

/// <summary>
/// Gift box drifting left while the game is playing: type 0 refills life, 1 refills power, 2 upgrades the weapon.
/// </summary>
public class BoxGift : MonoBehaviour
{
	public float speed = 2;
	public Sprite[] typeSprites;
	private int type;

	void FixedUpdate ()
	{
		if (Config.isPlayingGame ()) {
			GetComponent<Rigidbody2D> ().velocity = Vector3.left * speed;
		} else {
			GetComponent<Rigidbody2D> ().velocity = Vector3.left * 0;
		}
	}

	public void setType (int giftType)
	{
		// If setType is never called, type stays 0 and the box refills life. giftType must index
		// typeSprites.
		type = giftType;
		GetComponent<SpriteRenderer> ().sprite = typeSprites [giftType];
	}

	void Update ()
	{
		if (transform.position.x < Config.vBottomLeft.x) {
			Destroy (gameObject);
		}
	}

	void OnTriggerEnter2D (Collider2D other)
	{
		if (other.gameObject.tag != "Player") {
			return;
		}
		SoundManager.getInstance ().playGotGift ();
		Player.getInstance ().rewardMeEffect ();
		switch (type) {
		case 0:
			PowerManager.getInstance ().refillLife ();
			break;
		case 1:
			PowerManager.getInstance ().refillPower ();
			break;
		case 2:
			Player.getInstance ().upgradeWeapon ();
			Player.getInstance ().showPowerUpEffect ();
			break;
		}
		Destroy (gameObject);
	}
}

using UnityEngine;

/// <summary>
/// The player's shot: flies right and is removed past the right edge. Its tag starts with
/// "weapon", so a hit takes the weapon's power.
/// </summary>
public class BulletController : MonoBehaviour
{
	public float speed = 12;
	public Sprite[] levelSprites;

	void Start ()
	{
		GetComponent<Rigidbody2D> ().velocity = Vector3.right * speed;
	}

	public void setLevel (int level)
	{
		GetComponent<SpriteRenderer> ().sprite = levelSprites [level];
	}

	void Update ()
	{
		if (transform.position.x > Config.vBottomRight.x + 1) {
			Destroy (gameObject);
		}
	}
}

using UnityEngine;

/// <summary>
/// Projectile that moves right at a constant speed and destroys itself once it is 1.4 units past
/// the right edge of the screen.
/// </summary>
public class FireBallSkill : MonoBehaviour
{
	public float speed;

	// Use this for initialization
	void Start ()
	{
		GetComponent<Rigidbody2D> ().velocity = Vector3.right * speed;
	}

	// Update is called once per frame
	void Update ()
	{
		if (transform.position.x > Config.vBottomRight.x + 1.4f) {
			Destroy (gameObject);
		}
	}
}

using UnityEngine;

/// <summary>
/// Projectile that moves right at a fixed speed and is removed 3 units past the right edge.
/// </summary>
public class SwordSkill : MonoBehaviour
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
		if (transform.position.x > Config.vBottomRight.x + 3f) {
			Destroy (gameObject);
		}
	}
}

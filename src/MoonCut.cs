using UnityEngine;

/// <summary>
/// Same as the fireball, but the offscreen margin can be set from the Inspector.
/// </summary>
public class MoonCut : MonoBehaviour
{
	public float speed;
	public float distroyDistanceRight = 1.4f;

	// Use this for initialization
	void Start ()
	{
		GetComponent<Rigidbody2D> ().velocity = Vector3.right * speed;
	}

	// Update is called once per frame
	void Update ()
	{
		if (transform.position.x > Config.vBottomRight.x + distroyDistanceRight) {
			Destroy (gameObject);
		}
	}
}

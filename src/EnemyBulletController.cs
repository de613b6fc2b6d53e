using UnityEngine;

/// <summary>
/// Enemy and boss shot: flies in its rotation's direction (left at identity) while the game is
/// playing and costs the player its power on a hit.
/// </summary>
public class EnemyBulletController : MonoBehaviour
{
	public float speed = 6;
	public int power = 5;

	void FixedUpdate ()
	{
		if (Config.isPlayingGame ()) {
			GetComponent<Rigidbody2D> ().velocity = transform.rotation * Vector3.left * speed;
		} else {
			GetComponent<Rigidbody2D> ().velocity = Vector3.left * 0;
		}
	}

	// Shots are fired from off the right edge, so the right edge removes them only well past it.
	void Update ()
	{
		Vector3 pos = transform.position;
		if (pos.x < Config.vBottomLeft.x - 1 || pos.x > Config.vBottomRight.x + 10 || pos.y > Config.vTopLeft.y + 1 || pos.y < Config.vBottomLeft.y - 1) {
			Destroy (gameObject);
		}
	}

	void OnTriggerEnter2D (Collider2D other)
	{
		if (other.gameObject.tag == "Player") {
			PowerManager.getInstance ().decreaseLife (power);
			Destroy (gameObject);
		}
	}
}

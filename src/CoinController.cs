/*
 * Coin pickup that drifts left at a slightly random speed. Once on screen it is pulled toward the
 * player while the player's magnet is active. Touching the player adds one coin and plays the coin
 * effect.
 */
using UnityEngine;

public class CoinController : MonoBehaviour
{
    public float speed;
    protected Vector3 target;
    private Player playerRef;

    // Use this for initialization
    void Start()
    {
        // Speed is picked between speed-0.1 and speed+0.3, so coins dropped together spread apart.
        GetComponent<Rigidbody2D>().velocity = (Vector3.left * Random.Range(speed - 0.1f, speed + 0.3f));
        playerRef = Player.getInstance();
    }

    // Update is called once per frame
    void Update()
    {
        if (transform.position.x < Config.vBottomLeft.x)
        {
            destroyMe();
        }

        // The pull starts only left of the right edge. It moves at five times speed per second on
        // top of the leftward velocity.
        if (transform.position.x < Config.vBottomRight.x && playerRef.getIsMagnet())
        {
            target = playerRef.transform.position;
            var step = speed * 5 * Time.deltaTime;
            transform.position = Vector3.MoveTowards(transform.position, target, step);
        }
    }

    void OnTriggerEnter2D(Collider2D other)
    {
        string tag = other.gameObject.tag;
        if (tag == "Player")
        {
            ScoreManager.getInstance().increaseCoin(1);
            EffectManager.instance.showCoinEffect(transform.position);
            destroyMe();
        }
    }

    public virtual void destroyMe()
    {
        Destroy(gameObject);
    }
}

/*
 * Free-roaming enemy that drifts toward a target point and fires bursts. Start schedules autoPos
 * every autoPosTime and autoFire every autoFireTime. autoFire picks a new target and queues three
 * shots a third of a second apart, with the bullet count set by level. FixedUpdate moves toward
 * target only while playing. Weapon hits lower life and knock it back, player contact damages the
 * player, and both ways of dying drop coinValue coins.
 */
using UnityEngine;

public class EnemyFreeShip : MonoBehaviour
{
    public float speed;
    public int life;
    public int power;
    public int coinValue;

    public Transform spaw;
    public Transform spaw1;
    public Transform spaw2;
    public GameObject bullet;


    /// <summary>
    /// Stays the zero vector until the first autoPos or autoFire, so the ship first heads for the
    /// world origin.
    /// </summary>
    protected Vector3 target;

    private Animator myanimator = null;
    /// <summary>
    /// Set through setLevel; it selects the fire pattern.
    /// </summary>
    private int level = 0;

    public float autoPosTime = 4f;
    public float autoFireTime = 2f;

    void Start()
    {
        InvokeRepeating("autoPos", autoPosTime, autoPosTime);
        InvokeRepeating("autoFire", autoFireTime, autoFireTime);
    }


    /// <summary>
    /// Each level adds 20 life: base 30 at level 2 becomes 70. A second call adds again on top.
    /// </summary>
    public void setLevel(int levelIndex)
    {
        level = levelIndex;

        life += level * 20;
    }


    // Update is called once per frame
    void FixedUpdate()
    {
        if (!Config.isPlayingGame())
        {
            return;
        }

        var step = speed * Time.deltaTime;
        transform.position = Vector3.MoveTowards(transform.position, target, step);
    }


    private void autoPos()
    {
        // x is chosen between 1 and the right edge; y is the player's height.
        float x = UnityEngine.Random.Range(1f, Config.vBottomRight.x);
        float y = Player.getInstance().transform.position.y;

        target = new Vector3(x, y, -1f);
    }

    private void autoFire()
    {
        if (!Config.isPlayingGame())
        {
            return;
        }

        // Re-aims at the player's current height before each burst.
        autoPos();

        for (int i = 0; i < 3; i++)
        {
            // Queues shots at 0, 1/3 and 2/3 s.
            Invoke("fire", i / 3f);
        }
    }

    private void fire()
    {
        // Level 0 fires from spaw, level 1 from spaw1 and spaw2, and level 2 from all three. Any
        // other level fires nothing.
        switch (level)
        {
            case 0:
                SoundManager.getInstance().playEnemyFire(1);
                Instantiate(bullet, spaw.position, spaw.rotation);
                break;
            case 1:
                SoundManager.getInstance().playEnemyFire(1);
                Instantiate(bullet, spaw1.position, spaw.rotation);
                Instantiate(bullet, spaw2.position, spaw.rotation);
                break;
            case 2:
                SoundManager.getInstance().playEnemyFire(1);
                Instantiate(bullet, spaw.position, spaw.rotation);
                Instantiate(bullet, spaw1.position, spaw.rotation);
                Instantiate(bullet, spaw2.position, spaw.rotation);
                break;
            default:
                break;
        }

    }

    void OnTriggerEnter2D(Collider2D other)
    {
        string tag = other.gameObject.tag;
        // A tag counts as a weapon when it is longer than seven characters and starts with
        // "weapon", such as "weapon01". The tag is then passed to the player to look up the
        // damage.
        if (tag.Length > 7 && tag.Substring(0, 6) == "weapon")
        {
            int power = Player.getInstance().getWeaponPower(other.gameObject.tag);
            life -= power;

            if (life <= 0)
            {
                EffectManager.instance.showBomp0(transform.position);
                SoundManager.getInstance().playExploise();
                destroyMe();
            }
            else
            {
                // A surviving ship plays its hurt animation, is pushed 0.5 units right, and the
                // bullet is removed.
                playHurt();
                SoundManager.getInstance().playEnemyTouch();
                gameObject.transform.position += Vector3.right * .5f;
                Destroy(other.gameObject);
            }
        }
        else if (tag == "Player")
        {
            PowerManager.getInstance().decreaseLife(this.power);

            EffectManager.instance.showBomp0(transform.position);

            destroyMe();
        }
    }

    /// <summary>
    /// Fetches the Animator on the first hurt and caches it.
    /// </summary>
    void playHurt()
    {
        if (myanimator == null)
        {
            myanimator = GetComponent<Animator>();
        }

        myanimator.SetTrigger("hurt");
    }

    private void destroyMe(bool isCount = true)
    {
        // Coins drop on every death; isCount only controls the kill tally.
        ScoreManager.getInstance().showCoins(transform.position, coinValue);

        if (isCount == true) ScoreManager.getInstance().increaseEnemy(1);
        Destroy(gameObject);
    }
}

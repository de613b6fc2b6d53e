/*
 * Enemy rock that spawns just past the right edge with a random size and flies left. Start sets
 * its position, scale and extra life once. FixedUpdate sets its velocity each physics step: moving
 * while the game status is playing, stopped otherwise. Weapon hits wear its life down and player
 * contact hurts the player. Destroying it on those paths drops 1 to 4 coins.
 */
using UnityEngine;

public class AsteroidController : MonoBehaviour
{
    public float speed;
    public int life;
    public int power;

    // Use this for initialization
    void Start()
    {
        // Runs once, so size and bonus life are fixed at spawn.
        randomPower();
    }

    private void pauseFlying()
    {
        // Zero velocity holds the rock still, so pausing the game freezes it in place.
        GetComponent<Rigidbody2D>().velocity = (Vector3.left * 0);
    }

    private void startFlying()
    {
        GetComponent<Rigidbody2D>().velocity = (Vector3.left * speed);
    }


    // Update is called once per frame
    void Update()
    {
        // Leaving past the left edge passes false, so it drops no coins.
        if (transform.position.x < Config.vBottomLeft.x)
        {
            destroyMe(false);
        }
    }

    /// <summary>
    /// Velocity is reset on every physics step, so any push from collisions is overwritten here.
    /// </summary>
    void FixedUpdate()
    {
        if (Config.isPlayingGame())
        {
            startFlying();
        }
        else
        {
            pauseFlying();
        }
    }



    private void randomPower()
    {
        // Spawn x lies between the right edge and 15 units beyond it, so rocks enter at staggered
        // times. Spawn y lies between the bottom and top of that edge.
        float posRandomX = UnityEngine.Random.Range(Config.vBottomRight.x, Config.vBottomRight.x + 15);
        float posRandomY = UnityEngine.Random.Range(Config.vBottomRight.y, Config.vTopRight.y);

        transform.position = new Vector3(posRandomX, posRandomY, 0);

        // Example: ran 2 gives scale 0.8 and adds 30 to the inspector life; ran 0 keeps the base
        // life at scale 0.4.
        int ran = UnityEngine.Random.Range(0, 3);//0-2
        switch (ran)
        {
            case 0:
                transform.localScale = new Vector3(0.4f, 0.4f, 0.4f);
                break;
            case 1:
                transform.localScale = new Vector3(0.6f, 0.6f, 0.6f);
                life += 15;
                break;
            case 2:
                transform.localScale = new Vector3(0.8f, 0.8f, 0.8f);
                life += 30;
                break;
            case 3:
                transform.localScale = new Vector3(1f, 1f, 1f);
                life += 45;
                break;
        }
    }

    void OnTriggerEnter2D(Collider2D other)
    {
        string tag = other.gameObject.tag;
        // A tag counts as a weapon when it is longer than seven characters and starts with
        // "weapon". The full tag is passed to the player to look up damage.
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
                SoundManager.getInstance().playEnemyTouch();
                // A surviving rock is knocked back 0.5 units, and the bullet that hit it is
                // removed.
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
    /// Random.Range with ints excludes the upper bound, so this yields 1 to 4 coins.
    /// </summary>
    public virtual void destroyMe(bool isCount = true)
    {
        //random show 1 -> 4 coins
        int coinRandom = UnityEngine.Random.Range(1, 5);
        if (isCount) ScoreManager.getInstance().showCoins(transform.position, coinRandom);


        Destroy(gameObject);
    }
}

/*
 * Base for wave enemies that follow a waypoint path. Nothing moves until startShip places the ship
 * at one of two right-side start points, stores the path and schedules setEndStep. FixedUpdate
 * then walks the points in order while playing. setEndStep later sends the ship off the left edge,
 * where Update removes it. Every removal tells the current scene's enemy wave that one ship is
 * gone.
 */
using UnityEngine;

public class EnemyShip : MonoBehaviour
{
    public float speed;
    public int life;
    public int power;
    public int coinValue;

    protected Vector3 target;

    protected int shipIndex;
    protected Vector3[] targetList;
    protected int currentIndex = 0;

    protected bool isInit = false;

    protected int giftIndex;

    protected Vector3 startPoint1 = new Vector3(12, 4, 0);
    protected Vector3 startPoint2 = new Vector3(12, -4, 0);

    protected float timeOut = 10;


    /// <summary>
    /// Even sIndex starts at (12,4) and odd at (12,-4). setEndStep fires after a random timeOut±3
    /// s, so 10 gives 7 to 13 s, whether or not the path is finished.
    /// </summary>
    public void startShip(int sIndex, Vector3[] inTargetList,float inTimeOut = 10)
    {
        isInit = true;
        if (sIndex % 2 == 0)
        {
            target = startPoint1;
        }
        else
        {
            target = startPoint2;
        }

        transform.position = target;

        targetList = inTargetList;
        timeOut = inTimeOut;

        Invoke("setEndStep", UnityEngine.Random.Range(timeOut - 3, timeOut + 3));
    }

    public void setGiftIndex(int gIndex)
    {
        giftIndex = gIndex;
    }
    // Update is called once per frame
    void Update()
    {
        if (transform.position.x < Config.vBottomLeft.x)
        {
            destroyMe(false);
        }
    }

    void FixedUpdate()
    {
        if (this.isInit && Config.isPlayingGame())
        {
            var step = speed * Time.deltaTime;

            transform.position = Vector3.MoveTowards(transform.position, target, step);

            // MoveTowards lands exactly on target once the remaining distance fits in one step, so
            // equality is reached. After the last point the ship stays put until setEndStep.
            if (transform.position == target)
            {
                if (currentIndex < targetList.Length)
                {
                    target = targetList[currentIndex];
                    currentIndex += 1;
                }
            }
        }
    }


    public virtual void setEndStep()
    {
        // x -20 lies past the left edge, so the ship keeps moving until Update destroys it.
        target = new Vector3(-20, transform.position.y, transform.position.z);
    }

    void OnTriggerEnter2D(Collider2D other)
    {
        string tag = other.gameObject.tag;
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
    /// Subclasses may override this. decreaseShip runs on every removal so the wave's count
    /// matches. Coins show even for ships that fly off.
    /// </summary>
    public virtual void destroyMe(bool isCount = true)
    {
        GameManager.getInstance().getScene().getEnemyWave().decreaseShip();
        if (isCount == true) ScoreManager.getInstance().increaseEnemy(1);
        ScoreManager.getInstance().showCoins(transform.position, coinValue);

        Destroy(gameObject);
    }
}

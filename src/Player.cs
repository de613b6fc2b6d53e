/*
 * Drives the player ship: it moves the ship toward a touch or mouse target each physics step, owns
 * the equipped auto-fire weapon and fires character-specific special skills. One instance is kept
 * through the static instance field and Awake. Start reads the equipped character and weapon from
 * WeaponRefManager, stores the camera's world corners in Config and creates the weapon that the
 * fire, upgrade and level methods then use. Each skill first deducts a power cost through
 * PowerManager and spawns its prefabs at the spaws transforms only when that deduction succeeds.
 * Most costs come from getWeaponPower, some with a discount subtracted.
 */
using UnityEngine;

public class Player : MonoBehaviour
{

    // SINGLETON
   public static Player instance = null;

    /// <summary>
    /// Speed in units per second toward target; FixedUpdate multiplies it by the frame time to get
    /// the distance for one step.
    /// </summary>
    public float speed;

    // Weapon GameObjects
    public GameObject weaponMoonCut;
    public GameObject weaponMultiAttack;
    public GameObject weaponFireBall;
    public GameObject weaponSword;
    public GameObject weaponBigFire;
    public GameObject weaponMultiSpaceship;
    public GameObject weaponRedSword;
    public GameObject weaponLightBall;
    public GameObject weaponBubbleFire;
    public GameObject weaponMultiDisc;
    public GameObject weaponBigSpaceship;
    public GameObject weaponCircleWave;
    public GameObject weaponMoonWave;
    public GameObject weaponMultiMoonCut;
    public GameObject weaponSwordRotate;
    public GameObject weaponLightShip;
    public GameObject weaponXWeapon;
    public GameObject weaponMultiGreenlight;
    public GameObject weaponBigX;
    public GameObject weaponBigCircle;
    public GameObject powerUpEffect;
    // .weapon

    // prefabs array list
    public PlayerWeapon[] weaponPrefabs;

    /// <summary>
    /// This array has the same length as weaponPrefabs, but initWeapon fills only the slot of the
    /// equipped weapon and leaves every other slot null.
    /// </summary>
    private PlayerWeapon[] weaponHolders;
    /// <summary>
    /// Set by initWeapon. stopAutoFire, upgradeWeapon and getWeaponLevel use it without a null
    /// check, so they depend on Start or startAutoFire having run first.
    /// </summary>
    private PlayerWeapon currentWeapon;

    /// <summary>
    /// Selects the skill set in ClickFireSkill; Start overwrites the Inspector value with the
    /// equipped character.
    /// </summary>
    public int playerIndex = 0;

    private int weaponIndex = 1;

    /// <summary>
    /// Spawn points for skills. Single-shot skills use element 0 and the multi-shot skills use
    /// elements 0 to 5, so at least six entries are needed.
    /// </summary>
    public Transform[] spaws;
    /// <summary>
    /// Drag flag used only in the macOS editor; it is true while the left mouse button is held.
    /// </summary>
    private bool isMoving = false;
    /// <summary>
    /// World point the ship glides toward. It starts at x = -5, and processMove moves it.
    /// </summary>
    private Vector3 target;

    private Animator playerAnimator;
    /// <summary>
    /// Cleared by endMagnet when the magnet timer fires.
    /// </summary>
    private bool isMagnet = false;


    void Awake()
    {
        if (instance == null)
        {
            instance = this;
        }
        else if (instance != this)
        {
            // A second Player destroys its whole GameObject, so the first one stays the instance
            // that getInstance returns.
            Destroy(this.gameObject);
        }
    }

    public Transform[] getSpaws()
    {
        return spaws;
    }

    // Use this for initialization
    void Start()
    {
        // Keeps the current height and depth, so the ship first slides sideways to x = -5.
        target = new Vector3(-5, transform.position.y, transform.position.z);
        playerIndex = WeaponRefManager.getCurrentCharacterEquipped();
        initWorldPoint();
        // startAutoFire may already have created the weapon, and in that case it is not created
        // again.
        if (currentWeapon == null) initWeapon();
    }

    public void showPowerUpEffect()
    {
        // Turning the object and its renderer off and on again restarts the effect even when it is
        // already showing.
        powerUpEffect.SetActive(false);
        powerUpEffect.GetComponent<Renderer>().enabled = false;
        powerUpEffect.SetActive(true);
        powerUpEffect.GetComponent<Renderer>().enabled = true;
        ParticleSystem ps = powerUpEffect.GetComponent<ParticleSystem>();
        ps.Play();
    }

    public void startMagnet( float numberOfSecs )
    {
        isMagnet = true;
        // reset CancelInvoke
        CancelInvoke("endMagnet");
        // Cancelling the pending endMagnet first means each call restarts a 10-second window
        // instead of stacking timers.
        Invoke("endMagnet", 10.0f);
    }

    public void endMagnet()
    {
        isMagnet = false;
    }

    public bool getIsMagnet()
    {
        return isMagnet;
    }

    private void initWorldPoint()
    {
        // Viewport (0,0) is the bottom-left of the screen and (1,1) the top-right. Each corner is
        // converted to world space at the near clip plane and stored on Config.
        Config.vBottomLeft = getWorldVector3(0, 0);
        Config.vBottomRight = getWorldVector3(1, 0);
        Config.vTopLeft = getWorldVector3(0, 1);
        Config.vTopRight = getWorldVector3(1, 1);
    }

    private void initWeapon()
    {
        weaponIndex = WeaponRefManager.getCurrentWeaponEquipped();
        weaponHolders = new PlayerWeapon[weaponPrefabs.Length];
        // The equipped index must lie within weaponPrefabs, or this indexing throws.
        weaponHolders[weaponIndex] = Instantiate(weaponPrefabs[weaponIndex]);
        currentWeapon = weaponHolders[weaponIndex];
        GameManager.getInstance().updateGUIWeaponLevel();
    }

    public void startAutoFire()
    {
        if( currentWeapon == null ){
            // Creating the weapon here covers a call that arrives before Start.
            initWeapon();
        }
        currentWeapon.startFireShotAuto( 0 );
    }

    public void stopAutoFire()
    {
        currentWeapon.stopFire();
    }

    public int getWeaponPower( string tagStr )
    {
        // Each skill tag maps to a fixed power. An unknown tag falls back to the equipped weapon's
        // own power, which needs currentWeapon to exist. The fire methods use this value as a
        // cost; for example, fireBigCircle pays 75 - 15 = 60.
        int weaponPower = 0;
        switch(tagStr)
        {
            case "weapon_mooncut": weaponPower = 50; break; 
            case "weapon_multiattack": weaponPower = 20; break;
            case "weapon_fireball": weaponPower = 60; break;
            case "weapon_sword": weaponPower = 70; break;
            case "weapon_bigfire": weaponPower = 50; break;
            case "weapon_multispaceship": weaponPower = 25; break;
            case "weapon_redsword": weaponPower = 70; break;
            case "weapon_lightball": weaponPower = 65; break;
            case "weapon_bubblefire": weaponPower = 50; break;
            case "weapon_multidisc": weaponPower = 30; break;
            case "weapon_bigspaceship": weaponPower = 70; break;
            case "weapon_circlewave": weaponPower = 40; break;
            case "weapon_moonwave": weaponPower = 50; break;
            case "weapon_multimooncut": weaponPower = 30; break;
            case "weapon_swordrotate": weaponPower = 70; break;
            case "weapon_lightship": weaponPower = 65; break;
            case "weapon_x": weaponPower = 50; break;
            case "weapon_multigreenlight": weaponPower = 30; break;
            case "weapon_bigx": weaponPower = 70; break;
            case "weapon_bigcircle": weaponPower = 75; break;
            default: weaponPower = currentWeapon.getWeaponPower();
               break;
        }

        return weaponPower;
    }

    public void upgradeWeapon()
    {
        currentWeapon.upgradeWeapon();
        // The GUI is refreshed right after the weapon changes level.
        GameManager.getInstance().updateGUIWeaponLevel();
    }

    // Singleton func
    public static Player getInstance()
    {
        return instance;
    }

    public void ClickFireSkill( int skillIndex = 0)
    {
        // Each character index from 0 to 4 owns four skills. skillIndex 0, 1 and 2 pick the first
        // three, and any other value, negative ones included, picks the fourth. An unknown
        // character index fires nothing.
        switch (playerIndex)
        {
            case 0:
                if (skillIndex == 0)
                {
                    fireBigFire();
                }
                else if (skillIndex == 1)
                {
                    fireMultiSpaceship();
                }
                else if (skillIndex == 2)
                {
                    fireRedSword();
                }
                else
                {
                    fireLightball();
                }
                break;
            case 1:
                if (skillIndex == 0)
                {
                    fireMoonCut();
                }
                else if (skillIndex == 1)
                {
                    fireMultiAttack();
                }
                else if (skillIndex == 2)
                {
                    fireFireBall();
                }
                else
                {
                    fireSword();
                }
                break;
            case 2:
                if (skillIndex == 0)
                {
                    fireBubbleFire();
                }
                else if (skillIndex == 1)
                {
                    fireMultiDisc();
                }
                else if (skillIndex == 2)
                {
                    fireBigSpaceship();
                }
                else
                {
                    fireCircleWave();
                }
                break;
            case 3:
                if (skillIndex == 0)
                {
                    fireMoonWave();
                }
                else if (skillIndex == 1)
                {
                    fireMultiMoonCut();
                }
                else if (skillIndex == 2)
                {
                    fireSwordRotation();
                }
                else
                {
                    fireLightShip();
                }
                break;
            case 4:
                if (skillIndex == 0)
                {
                    fireXWeapon();
                }
                else if (skillIndex == 1)
                {
                    fireMultiGreenLight();
                }
                else if (skillIndex == 2)
                {
                    fireBigX();
                }
                else
                {
                    fireBigCircle();
                }
                break;
            default:
                break;
        }
    }

    public void fireBigCircle()
    {
        // decreasePower reports whether the cost could be paid; when it returns false, nothing
        // spawns and no sound plays.
        bool isOk = PowerManager.getInstance().decreasePower(getWeaponPower("weapon_bigcircle") - 15);
        if (isOk)
        {
            Instantiate(weaponBigCircle, spaws[0].position, Quaternion.identity);
            SoundManager.getInstance().playMoonCut();
        }
    }

    public void fireBigX()
    {
        bool isOk = PowerManager.getInstance().decreasePower(getWeaponPower("weapon_bigx") - 10);
        if (isOk)
        {
            Instantiate(weaponBigX, spaws[0].position, Quaternion.identity);
            SoundManager.getInstance().playMoonCut();
        }
    }

    public void fireXWeapon()
    {
        bool isOk = PowerManager.getInstance().decreasePower(getWeaponPower("weapon_x"));
        if (isOk)
        {
            Instantiate(weaponXWeapon, spaws[0].position, Quaternion.identity);
            SoundManager.getInstance().playMoonCut();
        }
    }

    public void fireMultiGreenLight()
    {
        // Spawn 1 is shifted by (1,1), spawn 2 by (-1,-1), spawn 3 by (2,2) and spawn 4 by (-2,-2)
        // to spread the shots. Spawns 0 and 5 are used unchanged.
        Vector3 offSet = new Vector3(1f, 1f, 0);
        bool isOk = PowerManager.getInstance().decreasePower(50);
        if (isOk)
        {
            Instantiate(weaponMultiGreenlight, spaws[0].position, Quaternion.identity);
            Instantiate(weaponMultiGreenlight, spaws[1].position + offSet, Quaternion.identity);
            Instantiate(weaponMultiGreenlight, spaws[2].position - offSet, Quaternion.identity);
            Instantiate(weaponMultiGreenlight, spaws[3].position + (offSet * 2), Quaternion.identity);
            Instantiate(weaponMultiGreenlight, spaws[4].position - (offSet * 2), Quaternion.identity);
            Instantiate(weaponMultiGreenlight, spaws[5].position, Quaternion.identity);

            // Queues six sounds, at 0, 0.25, 0.5, 0.75, 1.0 and 1.25 seconds, one for each
            // projectile.
            for (int i = 0; i < 6; i++)
            {
                Invoke("playFireFly", (0.25f * i));
            }

        }
    }

    public void fireMoonWave()
    {
        bool isOk = PowerManager.getInstance().decreasePower(getWeaponPower("weapon_moonwave"));
        if (isOk)
        {
            Instantiate(weaponMoonWave, spaws[0].position, Quaternion.identity);
            SoundManager.getInstance().playMoonCut();
        }
    }

    public void fireMultiMoonCut()
    {
        // Same spread as fireMultiGreenLight with a taller offset, so spawn 3 moves by (2, 2.4).
        Vector3 offSet = new Vector3(1.0f, 1.2f, 0);
        bool isOk = PowerManager.getInstance().decreasePower(50);
        if (isOk)
        {
            Instantiate(weaponMultiMoonCut, spaws[0].position, Quaternion.identity);
            Instantiate(weaponMultiMoonCut, spaws[1].position + offSet, Quaternion.identity);
            Instantiate(weaponMultiMoonCut, spaws[2].position - offSet, Quaternion.identity);
            Instantiate(weaponMultiMoonCut, spaws[3].position + (offSet * 2), Quaternion.identity);
            Instantiate(weaponMultiMoonCut, spaws[4].position - (offSet * 2), Quaternion.identity);
            Instantiate(weaponMultiMoonCut, spaws[5].position, Quaternion.identity);

            for (int i = 0; i < 6; i++)
            {
                Invoke("playFireFly", (0.25f * i));
            }

        }
    }

    public void fireSwordRotation()
    {
        // Costs 70 - 10 = 60 power.
        bool isOk = PowerManager.getInstance().decreasePower(getWeaponPower("weapon_swordrotate") - 10);
        if (isOk)
        {
            Instantiate(weaponSwordRotate, spaws[0].position, Quaternion.identity);
            SoundManager.getInstance().playMoonCut();
        }
    }

    public void fireLightShip()
    {
        bool isOk = PowerManager.getInstance().decreasePower(getWeaponPower("weapon_lightship"));
        if (isOk)
        {
            Instantiate(weaponLightShip, spaws[0].position, Quaternion.identity);
            SoundManager.getInstance().playMoonCut();
        }
    }

    public void fireCircleWave()
    {
        bool isOk = PowerManager.getInstance().decreasePower(60);
        if (isOk)
        {
            // One payment of 60 power fires three waves, at 0, 0.3 and 1.6 seconds. Each wave
            // reads spaws[0] when it fires, so later waves start from wherever the ship is at that
            // moment.
            Invoke("_fireCircleWaveElement", 0f);
            Invoke("_fireCircleWaveElement", 0.3f);
            Invoke("_fireCircleWaveElement", 1.6f);
        }
    }

    /// <summary>
    /// Invoked by name from fireCircleWave, so renaming it breaks those Invoke calls.
    /// </summary>
    private void _fireCircleWaveElement()
    {
        SoundManager.getInstance().playExploise();
        Instantiate(weaponCircleWave, spaws[0].position, Quaternion.identity);
    }

    public void fireBubbleFire()
    {
        bool isOk = PowerManager.getInstance().decreasePower(getWeaponPower("weapon_bubblefire"));
        if (isOk)
        {
            Instantiate(weaponBubbleFire, spaws[0].position, Quaternion.identity);
            SoundManager.getInstance().playMoonCut();
        }
    }

    public void fireMultiDisc()
    {
        // Uses the same offsets and spread as fireMultiMoonCut.
        Vector3 offSet = new Vector3(1.0f, 1.2f, 0);
        bool isOk = PowerManager.getInstance().decreasePower(50);
        if (isOk)
        {
            Instantiate(weaponMultiDisc, spaws[0].position, Quaternion.identity);
            Instantiate(weaponMultiDisc, spaws[1].position + offSet, Quaternion.identity);
            Instantiate(weaponMultiDisc, spaws[2].position - offSet, Quaternion.identity);
            Instantiate(weaponMultiDisc, spaws[3].position + (offSet * 2), Quaternion.identity);
            Instantiate(weaponMultiDisc, spaws[4].position - (offSet * 2), Quaternion.identity);
            Instantiate(weaponMultiDisc, spaws[5].position, Quaternion.identity);

            for (int i = 0; i < 6; i++)
            {
                Invoke("playFireFly", (0.25f * i));
            }

        }
    }

    public void fireBigSpaceship()
    {
        bool isOk = PowerManager.getInstance().decreasePower(getWeaponPower("weapon_bigspaceship") - 10);
        if (isOk)
        {
            Instantiate(weaponBigSpaceship, spaws[0].position, Quaternion.identity);
            SoundManager.getInstance().playMoonCut();
        }
    }

    public void fireBigFire()
    {
        bool isOk = PowerManager.getInstance().decreasePower(getWeaponPower("weapon_bigfire"));
        if (isOk)
        {
            Instantiate(weaponBigFire, spaws[0].position, Quaternion.identity);
            SoundManager.getInstance().playMoonCut();
        }
    }

    public void fireMultiSpaceship()
    {
        bool isOk = PowerManager.getInstance().decreasePower(50);
        if (isOk)
        {
            // Unlike the other multi-shot skills, all six copies spawn exactly on the spawn
            // points, with no offsets.
            Instantiate(weaponMultiSpaceship, spaws[0].position, Quaternion.identity);
            Instantiate(weaponMultiSpaceship, spaws[1].position, Quaternion.identity);
            Instantiate(weaponMultiSpaceship, spaws[2].position, Quaternion.identity);
            Instantiate(weaponMultiSpaceship, spaws[3].position, Quaternion.identity);
            Instantiate(weaponMultiSpaceship, spaws[4].position, Quaternion.identity);
            Instantiate(weaponMultiSpaceship, spaws[5].position, Quaternion.identity);

            for (int i = 0; i < 6; i++)
            {
                Invoke("playFireFly", (0.25f * i));
            }
        }
    }

    public void fireRedSword()
    {
        bool isOk = PowerManager.getInstance().decreasePower(getWeaponPower("weapon_redsword") - 10);
        if (isOk)
        {
            GameObject swordObj = Instantiate(weaponRedSword, spaws[0].position, Quaternion.identity);
            // Tilts the sword 5 degrees about the z axis after it spawns.
            swordObj.transform.Rotate(new Vector3(0, 0, 5));
            SoundManager.getInstance().playMoonCut();
        }
    }

    public void fireLightball()
    {
        // Costs 65 - 5 = 60 power.
        bool isOk = PowerManager.getInstance().decreasePower(getWeaponPower("weapon_lightball") - 5);
        if (isOk)
        {
            Instantiate(weaponLightBall, spaws[0].position, Quaternion.identity);
            SoundManager.getInstance().playMoonCut();
        }
    }

    public void fireMoonCut()
    {
        bool isOk = PowerManager.getInstance().decreasePower(getWeaponPower("weapon_mooncut"));
        if (isOk)
        {
            Instantiate(weaponMoonCut, spaws[0].position, Quaternion.identity);
            SoundManager.getInstance().playMoonCut();
        }
    }

    public void fireFireBall()
    {
        bool isOk = PowerManager.getInstance().decreasePower( getWeaponPower("weapon_fireball") - 5);
        if (isOk)
        {
            Instantiate(weaponFireBall, spaws[0].position, Quaternion.identity);
            SoundManager.getInstance().playMoonCut();
        }
    }

    public void fireSword()
    {
        bool isOk = PowerManager.getInstance().decreasePower( getWeaponPower("weapon_sword") - 10);
        if (isOk)
        {
            Instantiate(weaponSword, spaws[0].position, Quaternion.identity);
            SoundManager.getInstance().playMoonCut();
        }
    }

    public void fireMultiAttack()
    {
        bool isOk = PowerManager.getInstance().decreasePower( 50 );
        if (isOk)
        {
            Instantiate(weaponMultiAttack, spaws[0].position, Quaternion.identity);
            Instantiate(weaponMultiAttack, spaws[1].position, Quaternion.identity);
            Instantiate(weaponMultiAttack, spaws[2].position, Quaternion.identity);
            Instantiate(weaponMultiAttack, spaws[3].position, Quaternion.identity);
            Instantiate(weaponMultiAttack, spaws[4].position, Quaternion.identity);
            Instantiate(weaponMultiAttack, spaws[5].position, Quaternion.identity);

            for (int i = 0; i < 6; i++)
            {
                Invoke("playFireFly", (0.25f * i));
            }
        }
    }

    /// <summary>
    /// Called by name through Invoke from the multi-shot skills.
    /// </summary>
    private void playFireFly()
    {
        SoundManager.getInstance().playFireFly();
    }

    public void hurtMeEffect()
    {
        // The Animator is looked up on first use and cached for later triggers.
        if (playerAnimator == null)
        {
            playerAnimator = GetComponent<Animator>();
        }

        playerAnimator.SetTrigger("hurt");
    }

    public void rewardMeEffect()
    {
        if (playerAnimator == null)
        {
            playerAnimator = GetComponent<Animator>();
        }

        playerAnimator.SetTrigger("reward");
    }

    void FixedUpdate()
    {

        // Nothing moves and no input is read while Config reports the game is not playing.
        if (!Config.isPlayingGame())
        {
            return;
        }

        // Inside FixedUpdate, Time.deltaTime is the fixed step. The ship therefore moves at most
        // speed times that step per physics update, and MoveTowards never overshoots the target.
        float step = speed * Time.deltaTime;
        // move to taget simple
        transform.position = Vector3.MoveTowards(transform.position, target, step);

        // On mobile, the first touch retargets the ship on every step while it is held, and other
        // touches are ignored.
        if (Application.platform == RuntimePlatform.Android || Application.platform == RuntimePlatform.IPhonePlayer)
        {
            if (Input.touchCount > 0)
            {
                //individual touch
                processMove(Input.GetTouch(0).position, "moving");
            }
        }
        // Mouse steering runs only in the macOS editor; the shown code reads no input on other
        // desktop platforms.
        if (Application.platform == RuntimePlatform.OSXEditor)
        {
            if (Input.GetMouseButton(0))
            {
                isMoving = true;
            }

            if (isMoving)
            {
                processMove(Input.mousePosition, "moving");
            }

            if (!Input.GetMouseButton(0))
            {
                isMoving = false;
            }
        }



    }

    private void processMove(Vector3 pos, string statusStr)
    {
        // The screen position becomes a world point through the main camera.
        Vector3 tpos = Camera.main.ScreenToWorldPoint(pos);
        // Only points inside the allowed area move the target, which is placed 0.7 units to the
        // right of the point with z fixed at -1.
        if (isInFlyScreen(tpos))
        {
            // change target
            target = new Vector3(tpos.x + 0.7f, tpos.y, -1f);
        }
    }

    private Vector3 getWorldVector3(int x, int y)
    {
        return Camera.main.ViewportToWorldPoint( new Vector3(x, y, Camera.main.nearClipPlane) );
    }

    private bool isInFlyScreen(Vector3 pos)
    {
        // Rejects the lower-right region. For example, (1, -4) fails the first test and (5, -1)
        // the second, while (-2, -5) and (5, 1) are accepted.
        if ((pos.x > 0f && pos.y < -3.0f) || (pos.x > 4.5f && pos.y < 0f)) return false;
        return true;
    }

    public int getWeaponLevel()
    {
        return currentWeapon.getWeaponLevel();
    }
}

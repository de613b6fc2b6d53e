/*
 * Wave ship with two overlapping fire timers and the same charging exit as the third ship type.
 */
using UnityEngine;

public class EnemyShip4 : EnemyShip
{
    public EnemyBulletController bullet;
    public float gunTimeFire = 2f;

    public override void setEndStep()
    {
        // Doubles speed and aims at x -20 at the player's current height.
        speed *= 2;

        SoundManager.getInstance().playFastFly();

        target = new Vector3(-20, Player.getInstance().gameObject.transform.position.y, transform.position.z);
    }

    void Start()
    {
        InvokeRepeating("fireGun", gunTimeFire, gunTimeFire);
        // The second timer's period is 0.5 s longer, so the shots drift apart. With gunTimeFire 2,
        // shots come at 2, 2.5, 4, 5, 6, 7.5 s.
        InvokeRepeating("fireGun", gunTimeFire + 0.5f, gunTimeFire + 0.5f);
    }

    public void fireGun()
    {
        if (!Config.isPlayingGame())
        {
            return;
        }

        SoundManager.getInstance().playEnemyFire(1);

        Instantiate(bullet, gameObject.transform.position, Quaternion.identity);
    }
}

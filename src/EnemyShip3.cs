/*
 * Wave ship that fires with sound every gunTimeFire seconds while playing. When its time runs out
 * it dashes off.
 */
using UnityEngine;

public class EnemyShip3 : EnemyShip
{
    public EnemyBulletController bullet;
    public float gunTimeFire = 2f;

    /// <summary>
    /// Doubles speed and aims at x -20 at the player's height at that moment, so the exit becomes a
    /// charge.
    /// </summary>
    public override void setEndStep()
    {
        speed *= 2;

        SoundManager.getInstance().playFastFly();

        target = new Vector3(-20, Player.getInstance().gameObject.transform.position.y, transform.position.z);
    }

    void Start()
    {
        InvokeRepeating("fireGun", gunTimeFire, gunTimeFire);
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

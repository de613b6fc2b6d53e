/*
 * Wave ship that also drops a bullet from its own position every gunTimeFire seconds while
 * playing, with no sound.
 */
using UnityEngine;

public class EnemyShip2 : EnemyShip
{
    public EnemyBulletController bullet1;
    public float gunTimeFire = 2f;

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

        Instantiate(bullet1, gameObject.transform.position, Quaternion.identity);
    }
}

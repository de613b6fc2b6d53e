/*
 * Boss variant with two firing loops: a four-bullet volley and a steady single shot. Start sets
 * the shared right-edge point, schedules the inherited autoPos and both loops, and fills
 * currentLife from life. Each shot is skipped unless the game status is playing.
 */
using UnityEngine;
public class Boss6 : Boss
{
    public EnemyBulletController bullet3;
    public Transform spaw3;
    public Transform spaw4;
    void Start()
    {
        target = new Vector3(17, 0, -1);
        // Viewport (1,0) at the near clip plane is the screen's bottom-right corner in world
        // space. Asteroids, coins and free ships read this shared point.
        Config.vBottomRight = getWorldVector3(1, 0);
        InvokeRepeating("autoPos", 1f, autoPosTime);
        InvokeRepeating("autoFire", autoFireTime, autoFireTime);
        // Runs every 0.5 s after a 1 s delay, separate from autoFireTime.
        InvokeRepeating("autoFireChild", 1f,0.5f);
        currentLife = life;
    }

    public override void autoFire()
    {
        if (!Config.isPlayingGame())
        {
            return;
        }

        fire();
    }

    private void autoFireChild()
    {
        if (!Config.isPlayingGame())
        {
            return;
        }

        Instantiate(bullet, spaw.position, spaw.rotation);
        SoundManager.getInstance().playEnemyFire(1);
    }

    public override void fire()
    {
        if (!Config.isPlayingGame())
        {
            return;
        }

        SoundManager.getInstance().playFireFly();
        // All four bullets take spaw's rotation, so only their start points differ.
        Instantiate(bullet3, spaw1.position, spaw.rotation);
        Instantiate(bullet3, spaw2.position, spaw.rotation);
        Instantiate(bullet3, spaw3.position, spaw.rotation);
        Instantiate(bullet3, spaw4.position, spaw.rotation);
    }

    private Vector3 getWorldVector3(int x, int y)
    {
        return Camera.main.ViewportToWorldPoint(new Vector3(x, y, Camera.main.nearClipPlane));
    }
}

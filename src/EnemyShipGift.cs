/*
 * Wave ship whose removal spawns the gift chosen by giftIndex where it was, instead of giving
 * coins or a kill count.
 */
using UnityEngine;

public class EnemyShipGift : EnemyShip
{
    public override void destroyMe(bool isCount = true){
        SceneSetup scene = GameManager.getInstance().getScene();
        scene.getEnemyWave().decreaseShip();

        //generator gift
        scene.initGift(transform.position, giftIndex);

        Destroy(gameObject);
    }
}

/*
 * Plain wave ship that adds nothing to its base class.
 */
using UnityEngine;

public class EnemyShip1 : EnemyShip
{

}

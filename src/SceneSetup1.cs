/*
 * Same as scene 0: base scene after 1 s, ships, opening gifts.
 */
using UnityEngine;

public class SceneSetup1 : SceneSetup
{
	void Start ()
	{
		Invoke ("startScene", 1);
		InvokeRepeating ("startFreeShip", 10, Random.Range (10f, 15f));
		initFirstWeaponGunLevelGift ();
	}
}

/*
 * Base scene after 2 s, with free ships and opening gifts.
 */
using UnityEngine;

public class SceneSetup3 : SceneSetup
{
	void Start ()
	{
		Invoke ("startScene", 2);
		InvokeRepeating ("startFreeShip", 10, Random.Range (10f, 15f));
		initFirstWeaponGunLevelGift ();
	}
}

using UnityEngine;

/// <summary>
/// Market screen: each weapon box shows its saved state; a box buys its weapon once the coins
/// cover the price, or equips it; back returns to the scene the Market was opened from.
/// </summary>
public class MarketHandler : MonoBehaviour
{
	// one box per weapon, in weapon order
	public WeaponBox[] weaponBoxes;

	void Start ()
	{
		updateWeaponBoxes ();
	}

	void updateWeaponBoxes ()
	{
		for (int i = 0; i < weaponBoxes.Length; i++) {
			if (i == WeaponRefManager.getCurrentWeaponEquipped ()) {
				weaponBoxes [i].setStatus (2);
			} else if (WeaponRefManager.getWeaponStatus (i) != 0) {
				weaponBoxes [i].setStatus (1);
			} else {
				weaponBoxes [i].setStatus (0);
			}
		}
	}

	public void ClickWeapon (int weaponIndex)
	{
		WeaponBox box = weaponBoxes [weaponIndex];
		if (box.getStatus () == 0) {
			if (Config.getTotalCoin () < box.getPrice ()) {
				return;
			}
			Config.addToTotalCoin (-box.getPrice ());
			WeaponRefManager.setWeaponStatus (weaponIndex, 1);
		} else if (box.getStatus () == 1) {
			WeaponRefManager.setWeaponStatus (WeaponRefManager.getCurrentWeaponEquipped (), 1);
			WeaponRefManager.setWeaponStatus (weaponIndex, 2);
		}
		updateWeaponBoxes ();
	}

	public void ClickBack ()
	{
		Config.LoadLevel (Config.fromScene);
	}
}

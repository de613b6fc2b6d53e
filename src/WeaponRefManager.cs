/*
 * Stores character and weapon progress in PlayerPrefs: a status code per index, the equipped
 * index, power and health level indices per character, and a coin threshold. Stat values come from
 * fixed nine-entry tables, looked up by the equipped character's stored level. The can* checks
 * compare the coin total from Config against locked items and prices to decide whether an upgrade
 * is affordable. Every member is static.
 */
using UnityEngine;

public class WeaponRefManager : MonoBehaviour
{
	//get character status: 0 locked, 1 unlock, 2 equipped
	public static int getCharacterStatus (int characterIndex = 0)
	{
		string keyInfo = "character_status_" + characterIndex;
		int status = PlayerPrefs.GetInt (keyInfo, 0);
		//first character is always unlocked
		if (characterIndex == 0 && status == 0) {
			status = 1;
		}
		return status;
	}

	public static void setCharacterStatus (int characterIndex = 0, int status = 1)
	{
		string keyInfo = "character_status_" + characterIndex;
		PlayerPrefs.SetInt (keyInfo, status);
		// Equipping also records the index as current, but leaves the status of the previously
		// equipped character as it was stored.
		if (status == 2) {
			PlayerPrefs.SetInt ("current_character", characterIndex);
		}
	}

	public static int getCurrentCharacterEquipped ()
	{
		return PlayerPrefs.GetInt ("current_character", 0);
	}

	public static void setCurrentCharacterEquipped (int characterIndex)
	{
		setCharacterStatus (characterIndex, 2);
		PlayerPrefs.SetInt ("current_character", characterIndex);
	}
	// weapon
	//get weapon status: 0 locked, 1 unlock, 2 equipped
	public static int getWeaponStatus (int weaponIndex = 0)
	{
		string keyInfo = "weapon_status_" + weaponIndex;
		int status = PlayerPrefs.GetInt (keyInfo, 0);
		//first weapon is always unlocked
		if (weaponIndex == 0 && status == 0) {
			status = 1;
		}
		return status;
	}

	public static void setWeaponStatus (int weaponIndex = 0, int status = 1)
	{
		string keyInfo = "weapon_status_" + weaponIndex;
		PlayerPrefs.SetInt (keyInfo, status);
		// Same rule as for characters: status 2 sets current_weapon and does not touch the status
		// of the weapon equipped before.
		if (status == 2) {
			PlayerPrefs.SetInt ("current_weapon", weaponIndex);
		}
	}

	public static int getCurrentWeaponEquipped ()
	{
		return PlayerPrefs.GetInt ("current_weapon", 0);
	}

	// power
	public static int[] getBasePowers (int characterIndex = 0)
	{
		int[] basePowers;
		// Nine power levels per character; index 4 and any unlisted index share the last table.
		switch (characterIndex) {
		case 0:
			basePowers = new int[]{ 200, 220, 240, 265, 290, 320, 370, 420, 500 };
			break;
		case 1:
			basePowers = new int[]{ 200, 230, 250, 265, 300, 350, 370, 430, 500 };
			break;
		case 2:
			basePowers = new int[]{ 200, 225, 245, 275, 310, 355, 375, 450, 500 };
			break;
		case 3:
			basePowers = new int[]{ 220, 245, 275, 310, 355, 375, 450, 475, 520 };
			break;
		case 4:
		default:
			basePowers = new int[]{ 225, 245, 275, 310, 355, 375, 450, 500, 530 };
			break;
		}
		return basePowers;
	}

	public static void setPowerLevel (int characterIndex = 0, int powerLevelIndex = 0)
	{
		string keyInfo = "power_level_" + characterIndex;
		PlayerPrefs.SetInt (keyInfo, powerLevelIndex);
	}

	public static int getPowerLevelByCharacterIndex (int characterIndex = 0)
	{
		string keyInfo = "power_level_" + characterIndex;
		return PlayerPrefs.GetInt (keyInfo, 0);
	}
	
	public static int getCurrentPowerLevel ()
	{
		string keyInfo = "power_level_" + getCurrentCharacterEquipped ();
		return PlayerPrefs.GetInt (keyInfo, 0);
	}

	public static int getCurrentPowerValue ()
	{
		// The stored level indexes the equipped character's table; e.g. character 1 at level 3
		// gives 265. The index must stay within 0–8.
		int powerLevelIndex = getCurrentPowerLevel ();
		int[] powers = getBasePowers (getCurrentCharacterEquipped ());
		// get current power level
		return powers [powerLevelIndex];
	}
	// health
	public static void setHealthLevel (int characterIndex = 0, int healthLevelIndex = 0)
	{
		string keyInfo = "health_level_" + characterIndex;
		PlayerPrefs.SetInt (keyInfo, healthLevelIndex);
	}

	public static int getHealthLevelByCharacterIndex (int characterIndex = 0)
	{
		string keyInfo = "health_level_" + characterIndex;
		return PlayerPrefs.GetInt (keyInfo, 0);
	}

	public static int getCurrentHealthLevel ()
	{
		string keyInfo = "health_level_" + getCurrentCharacterEquipped ();
		return PlayerPrefs.GetInt (keyInfo, 0);
	}

	public static int getCurrentHealthValue ()
	{
		// Example: character 2 at health level 4 gives 210.
		int healthLevelIndex = getCurrentHealthLevel ();
		int[] health = getBaseHealths (getCurrentCharacterEquipped ());
		// get current health level
		return health [healthLevelIndex];
	}

	public static int[] getBaseHealths (int characterIndex = 0)
	{
		int[] baseHeaths;
		switch (characterIndex) {
		case 0:
			baseHeaths = new int[]{ 100, 120, 140, 165, 190, 220, 270, 320, 400 };
			break;
		case 1:
			baseHeaths = new int[]{ 100, 130, 150, 165, 200, 250, 270, 330, 400 };
			break;
		case 2:
			baseHeaths = new int[]{ 100, 125, 145, 175, 210, 255, 275, 350, 400 };
			break;
		case 3:
			baseHeaths = new int[]{ 120, 145, 170, 200, 255, 270, 350, 400, 430 };
			break;
		case 4:
		default:
			baseHeaths = new int[]{ 125, 145, 175, 210, 255, 275, 350, 400, 450 };
			break;
		}
		return baseHeaths;
	}

	// reset
	public static void reset ()
	{
		// Only characters 0–2 and weapons 0–1 are cleared; higher indices and the power and health
		// levels keep their stored values.
		for (int i = 0; i < 3; i++) {
			setCharacterStatus (i, 0);
		}
		for (int i = 0; i < 2; i++) {
			setWeaponStatus (i, 0);
		}
		//set first element meet requirements
		setCharacterStatus (0, 2);
		// Status 2 writes current_weapon back to 0, just as the character call before it writes
		// current_character back to 0.
		setWeaponStatus (0, 2);
	}

	// check upgrade limit
	public static int nextUpgradeWeaponLimit {
		set {
			// Only raises the threshold. With 1000 stored, setting 800 is ignored and setting 5000
			// is saved; an unset key reads as 1000.
			if (value > PlayerPrefs.GetInt ("upgrade_weapon_limit", 1000)) {
				PlayerPrefs.SetInt ("upgrade_weapon_limit", value);
			}
		}
		get {
			return PlayerPrefs.GetInt ("upgrade_weapon_limit", 1000);
		}
	}

	public static bool canUpgrade ()
	{
		return canUpgradeWeapon () || canUpgradeHero () || canBuyGift ();
	}

	public static bool canUpgradeHero ()
	{
		int totalCoin = Config.getTotalCoin ();
		// Below 1000 coins the answer is always false. Otherwise a locked character 1 or 2 is
		// enough, a locked character 3 needs 2000 and a locked character 4 needs 3000.
		if (totalCoin < 1000) {
			return false;
		}
		if (getCharacterStatus (1) == 0 || getCharacterStatus (2) == 0) {
			return true;
		}
		if (getCharacterStatus (3) == 0 && totalCoin >= 2000) {
			return true;
		}
		if (getCharacterStatus (4) == 0 && totalCoin >= 3000) {
			return true;
		}
		// With the threshold at its default of 1000, this check passes whenever the first one did,
		// so the method then returns true for any total of 1000 or more.
		if (Config.getTotalCoin () >= nextUpgradeWeaponLimit) {
			return true;
		}
		return false;
	}

	public static bool canUpgradeWeapon ()
	{
		int[] priceEquip = { 2000, 4000, 6000, 10000, 15000, 16000, 18000 };
		// Weapon i costs priceEquip[i - 1], so weapon 1 costs 2000 and weapon 4 costs 10000; any
		// locked weapon the total can cover is enough.
		for (int i = 1; i < 8; i++) {
			if (getWeaponStatus (i) == 0 && Config.getTotalCoin () >= priceEquip [i - 1]) {
				return true;
			}
		}
		return false;
	}
	
	public static bool canBuyGift ()
	{
		if (Config.getTotalCoin () >= 1000) {
			return true;
		}
		return false;
	}
}

/*
 * Behaves exactly as PlayerWeapon2, under a separate component type.
 */
using UnityEngine;

public class PlayerWeapon6 : PlayerWeapon2
{
}

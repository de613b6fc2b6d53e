/*
 * Uses PlayerWeapon unchanged, under its own component type.
 */
using UnityEngine;

public class PlayerWeapon0 : PlayerWeapon
{
}

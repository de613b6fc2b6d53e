/*
 * Behaves exactly as Boss12, adding nothing of its own.
 */
using UnityEngine;

public class Boss17 : Boss12
{
}

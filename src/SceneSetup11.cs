/*
 * Adds nothing; behaves exactly as SceneSetup10 through inheritance.
 */
using UnityEngine;

public class SceneSetup11 : SceneSetup10
{

}

/*
 * Runs SceneSetup8's schedule unchanged, starting it as soon as Start runs.
 */
using UnityEngine;

public class SceneSetup9 : SceneSetup8
{
	void Start ()
	{
		startScene ();
	}
}

using UnityEngine;

/// <summary>
/// Uses SceneSetup5's schedule and prefabs unchanged.
/// </summary>
public class SceneSetup6 : SceneSetup5
{
	// Use this for initialization
	void Start ()
	{
		startScene ();
	}
}

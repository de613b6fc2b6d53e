using UnityEngine;

/// <summary>
/// Makes what a scene lacks from Resources: the SoundManager prefab.
/// </summary>
public class Loader
{
	private static Loader instance = null;

	public static Loader getInstance ()
	{
		if (instance == null) {
			instance = new Loader ();
		}
		return instance;
	}

	public SoundManager loadSoundManager ()
	{
		GameObject soundObject = Object.Instantiate (Resources.Load ("SoundManager")) as GameObject;
		return soundObject.GetComponent<SoundManager> ();
	}
}

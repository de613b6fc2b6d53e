/*
 * Quit dialog: closing hides this object, and quitting exits the application.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class QuitBoxHandler : MonoBehaviour
{
	public void ClickCloseMe ()
	{
		gameObject.SetActive (false);
	}

	public void ClickQuit ()
	{
		Application.Quit ();
	}
}

using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Singleton running one play of a level: it starts the play, shows the boss warning, keeps the
/// weapon-level label and ends the mission once.
/// </summary>
public class GameManager : MonoBehaviour
{
	public static GameManager instance = null;
	public SceneSetup sceneSetup;
	public Text weaponLevelTxt;
	public GameObject warningPanel;
	public float warningTime = 4f;

	void Awake ()
	{
		if (instance == null) {
			instance = this;
		} else if (instance != this) {
			Destroy (gameObject);
		}
	}

	void Start ()
	{
		Config.setPlayGame ();
		Config.increaseNoOfPlay ();
		PowerManager.getInstance ().setBossLife (0);
		// Timers run after every Start of the frame, so the player has made its weapon by then.
		Invoke ("startPlayerFire", 0);
	}

	public static GameManager getInstance ()
	{
		return instance;
	}

	public SceneSetup getScene ()
	{
		return sceneSetup;
	}

	private void startPlayerFire ()
	{
		Player.getInstance ().startAutoFire ();
	}

	public void updateGUIWeaponLevel ()
	{
		int level = Player.getInstance ().getWeaponLevel ();
		weaponLevelTxt.text = level.ToString ();
		if (Lang.instance.getLangCode () == "ar") {
			Lang.instance.fixTextArabic (weaponLevelTxt, level);
		}
	}

	public void showWarningPanel ()
	{
		warningPanel.SetActive (true);
		SoundManager.getInstance ().playWarning ();
		Invoke ("hideWarningPanel", warningTime);
	}

	private void hideWarningPanel ()
	{
		warningPanel.SetActive (false);
		SoundManager.getInstance ().stopWarning ();
	}

	/// <summary>
	/// Only the first call of a play counts; a win stores the next level as reached.
	/// </summary>
	public void endGame (bool isWin)
	{
		if (Config.isEndGame ()) {
			return;
		}
		Config.setEndGame ();
		Player.getInstance ().stopAutoFire ();
		PowerManager.getInstance ().setBossLife (0);
		if (isWin) {
			Config.updateSceneCompletedIndex (Config.currentScene + 1);
			MyGamePlayService.reportArchivement (Config.currentScene + 1);
		}
		ScoreManager.getInstance ().showScorePanel (isWin);
	}

	public void ClickNext ()
	{
		Config.LoadLevel ("Stage");
	}

	public void ClickReplay ()
	{
		Config.LoadLevel ("Scene" + Config.currentScene);
	}
}

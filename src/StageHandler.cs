using UnityEngine;

/// <summary>
/// Stage screen: a stage opens only once the levels before it are completed.
/// </summary>
public class StageHandler : MonoBehaviour
{
	public void ClickStage (int stageIndex)
	{
		if (stageIndex > Config.getSceneCompletedIndex ()) {
			return;
		}
		Config.currentScene = stageIndex;
		Config.LoadLevel ("Scene" + stageIndex);
	}
}

using UnityEngine;
using UnityEngine.SceneManagement;

public class RestartOnDestory : MonoBehaviour 
{
	void OnDestroy () 
	{
		// Runs whenever this object is destroyed, including when the scene unloads; once the level
		// controller is gone there is nothing to replay.
		GameObject levelController = GameObject.Find("LevelController");
		if (levelController != null) levelController.GetComponent<LevelController>().DelayedReplay();
	}
}

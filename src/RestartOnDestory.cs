using UnityEngine;
using UnityEngine.SceneManagement;

public class RestartOnDestory : MonoBehaviour 
{
	void OnDestroy () 
	{
		// Runs whenever this object is destroyed, including when the scene unloads.
		LevelController controller = GameObject.Find("LevelController").GetComponent<LevelController>();
		controller.DelayedReplay();
	}
}

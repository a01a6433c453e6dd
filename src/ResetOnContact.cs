/*
 * When an object tagged Player collides, asks the scene's LevelController to run DelayedReplay.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class ResetOnContact : MonoBehaviour 
{

	void OnCollisionEnter2D (Collision2D other) 
	{
		if(other.gameObject.tag == "Player")
		{
			// Looked up by name on every hit, so the scene needs an object named exactly
			// "LevelController" that carries that component.
			LevelController controller = GameObject.Find("LevelController").GetComponent<LevelController>();

			controller.DelayedReplay();

		}
	}

}

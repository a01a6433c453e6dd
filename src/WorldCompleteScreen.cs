/*
 * Button handler that returns to the World Select scene through GameController.
 */
using UnityEngine;

public class WorldCompleteScreen : MonoBehaviour {

	public void WorldSelect ()
	{
		GameController.Instance.LoadScene ("World Select");
	}
}

using UnityEngine;

/*
 * This script is applied to the cat object - when it's brought into close
 * contact with patient zero, it destroys it
 */

public class DestoryDoodleOnContact : MonoBehaviour {

	GameObject doodle;

	void Start()
	{
		// Found once at Start, so a Doodle spawned later is not picked up.
		doodle = GameObject.FindGameObjectWithTag("Doodle");
	}

	void OnCollisionEnter2D( Collision2D coll )
	{
		if( coll.gameObject.tag == "Player" )
		{
			DestroyDoodle();
		}
	}

	public void DestroyDoodle()
	{
		// Needs a CameraShake component on the main camera.
		Camera.main.gameObject.GetComponent<CameraShake>().Shake();

		// Vibration is used only when the player setting allows it.
		if(GameController.Instance.vibrate == true)
		{
			Handheld.Vibrate();
		}

		Destroy(doodle);
	}
}

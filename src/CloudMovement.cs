/*
 * Moves the cloud 2000 units left at a constant speed over a random 100 to 199 seconds, then
 * destroys it.
 */
using UnityEngine;

public class CloudMovement : MonoBehaviour {

	// Use this for initialization
	void Start () 
	{
		float random = Random.Range(100, 200);

		iTween.MoveBy(this.gameObject, 
			iTween.Hash( 
				"oncompletetarget", this.gameObject, 
				"oncomplete", "CloudMovementComplete", 
				"x", -2000.0f, 
				"time", random, 
				"easetype", iTween.EaseType.linear ) );	
	}

	void CloudMovementComplete()
	{
		Destroy(this.gameObject);
	}
}

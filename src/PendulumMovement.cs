/*
 * Swings the object: it starts at minRotation about z, then iTween rotates it by maxRotation
 * relative to that start and back, taking three seconds each way, eased at both ends, forever.
 */
using UnityEngine;

public class PendulumMovement : MonoBehaviour 
{
	public float minRotation;
	public float maxRotation;

	void Start () 
	{
		this.transform.rotation = Quaternion.Euler(0,0,minRotation);

		iTween.RotateBy(this.gameObject, iTween.Hash("time", 3.0f, "z", maxRotation, "looptype", iTween.LoopType.pingPong, "easetype", iTween.EaseType.easeInOutQuad));
	}
}

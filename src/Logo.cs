/*
 * Makes the logo pulse by tweening its scale 0.1 larger on x and y over five seconds and back
 * again, forever.
 */
using UnityEngine;

public class Logo : MonoBehaviour 
{
	// Use this for initialization
	void Start () 
	{
		// Only x is read, so both axes head for x + 0.1; starting from scale 1.0, the logo swings
		// between 1.0 and 1.1.
		float currentScale = this.gameObject.transform.localScale.x;

		iTween.ScaleTo(this.gameObject, iTween.Hash("y" , currentScale+0.1f, "x", currentScale+0.1f, "time", 5.0f, "looptype", iTween.LoopType.pingPong, "easetype", iTween.EaseType.linear));
	}

}

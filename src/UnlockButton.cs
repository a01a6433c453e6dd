using UnityEngine;

public class UnlockButton : MonoBehaviour {

	void Start ()
    {
        // Pulses this object between its current scale and 1.2 in a linear ping-pong loop, one
        // second each way.
        iTween.ScaleTo(gameObject, iTween.Hash("x", 1.2f, "y", 1.2f, "time", 1f, "easetype", iTween.EaseType.linear, "looptype", iTween.LoopType.pingPong));
	}
}

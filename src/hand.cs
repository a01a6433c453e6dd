/*
 * Sways this object 0.4 units along x and back every half second in an endless eased loop.
 */
using UnityEngine;

public class hand : MonoBehaviour {
	
	void Start()
    {
        iTween.MoveBy(gameObject, iTween.Hash("x", .4f, "looptype", iTween.LoopType.pingPong, "time", .5f, "easetype", iTween.EaseType.easeInOutCubic));
    }
}

/*
 * Destroys the GameObject it is attached to when FogAnimationComplete is called.
 */
using UnityEngine;

public class Fog : MonoBehaviour {
    public void FogAnimationComplete() {
        Destroy(gameObject);
    }
}

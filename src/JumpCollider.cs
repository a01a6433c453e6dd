/*
 * Sets grounded when a trigger contact with a Bounds-layer object begins, and clears it when any
 * trigger contact ends.
 */
using UnityEngine;

public class JumpCollider : MonoBehaviour
{
    public bool grounded;
    void OnTriggerEnter2D (Collider2D other)
    {
        if (LayerMask.LayerToName (other.gameObject.layer) == "Bounds") {
            grounded = true;
        }
    }

    void OnTriggerExit2D (Collider2D other)
    {
        grounded = false;
    }
}

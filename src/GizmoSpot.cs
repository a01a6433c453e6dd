/*
 * Draws a blue wire sphere of radius 0.3 at the object's position as an editor gizmo.
 */
using UnityEngine;

public class GizmoSpot : MonoBehaviour {
    private void OnDrawGizmos() {
        Gizmos.color = Color.blue;
        Gizmos.DrawWireSphere(this.transform.position, 0.3f);
    }
}

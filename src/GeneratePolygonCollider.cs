/*
 * Rebuilds the object's edge collision: it removes every existing EdgeCollider2D, then adds one
 * that follows the given points and uses boundsMaterial.
 */
using UnityEngine;

public class GeneratePolygonCollider : MonoBehaviour {
    public PhysicsMaterial2D boundsMaterial;

    public void CreateColliderWithPoints(Vector2[] points) {
        EdgeCollider2D[] edgeColliders = gameObject.GetComponents<EdgeCollider2D>();

        foreach (EdgeCollider2D edge in edgeColliders) {
            // DestroyImmediate removes the old colliders before the new one is added, so only the
            // new collider is left afterward.
            DestroyImmediate(edge);
        }

        EdgeCollider2D edgeCollider2D = gameObject.AddComponent<EdgeCollider2D>();
        edgeCollider2D.points = points;
        edgeCollider2D.sharedMaterial = boundsMaterial;
    }
}

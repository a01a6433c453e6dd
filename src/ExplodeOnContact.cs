/*
 * Picks a random explosion prefab and instantiates it at a point. This happens either at the first
 * contact point of a collision with a Player-tagged object, or wherever a caller passes to
 * ExplodeNow.
 */
using UnityEngine;

public class ExplodeOnContact : MonoBehaviour {
    public GameObject[] Explosions;

    private void OnCollisionEnter2D(Collision2D other) {
        if (other.gameObject.tag == "Player") {
            ContactPoint2D contact = other.contacts[0];

            ExplodeNow(new Vector2(contact.point.x, contact.point.y));
        }
    }

    public void ExplodeNow(Vector2 point) {
        GameObject explosionPrefab = this.Explosions[Random.Range(0, this.Explosions.Length)];
        // Only x and y come from the point; z is kept from the prefab so that its depth is not
        // changed.
        Vector3 explosionPosition = new Vector3(point.x, point.y, explosionPrefab.transform.position.z);

        Instantiate(explosionPrefab, explosionPosition, Quaternion.identity);
    }
}

using UnityEngine;

public class ExplodeOnContact : MonoBehaviour {
    public GameObject[] Explosions;

    private void OnCollisionEnter2D(Collision2D other) {
        if (other.gameObject.tag == "Player") {
            // Only the first contact point is used.
            ContactPoint2D contactPoint2D = other.contacts[0];

            ExplodeNow(new Vector2(contactPoint2D.point.x, contactPoint2D.point.y));
        }
    }

    /// <summary>
    /// Picks a random prefab, with Length excluded by the integer Random.Range. It keeps that
    /// prefab's z so its depth is unchanged.
    /// </summary>
    public void ExplodeNow(Vector2 point) {
        GameObject gameObject = this.Explosions[Random.Range(0, this.Explosions.Length)];
        Vector3 vector3 = new Vector3(point.x, point.y, gameObject.transform.position.z);

        Instantiate(gameObject, vector3, Quaternion.identity);
    }
}

/*
 * Spawns one randomly chosen explosion in Start and sets it off when the player hits. On contact
 * with a Player-tagged object, the explosion moves to the first contact point, its Animator bool
 * "Explode" is set and its audio plays. The LevelController is then told the level is complete,
 * and this object is destroyed.
 */
using UnityEngine;

public class ExplodeCatOnContact : MonoBehaviour {
    public GameObject[] Explosions;

    private GameObject explosion;

    private LevelController lc;

    private void Start() {
        // Random.Range with int arguments excludes the upper bound, so with three prefabs the
        // index is 0, 1 or 2.
        GameObject explosionPrefab = this.Explosions[Random.Range(0, this.Explosions.Length)];

        explosion = Instantiate(explosionPrefab, this.transform.position, Quaternion.identity);
        // Requires an object named exactly "LevelController" in the scene.
        lc = GameObject.Find("LevelController").GetComponent<LevelController>();
    }

    private void OnCollisionEnter2D(Collision2D other) {
        if (other.gameObject.tag == "Player") {
            ContactPoint2D contact = other.contacts[0];
            // z is forced to -1 so that the explosion is placed at a fixed depth.
            Vector3 explosionPosition = new Vector3(contact.point.x, contact.point.y, -1f);

            explosion.transform.position = explosionPosition;
            explosion.GetComponent<Animator>().SetBool("Explode", true);
            explosion.GetComponent<AudioSource>().Play();
            lc.LevelComplete();
            Destroy(this.gameObject);
        }
    }

    private void SelfDestruct() {
        Destroy(gameObject);
    }
}

/*
 * When an object tagged Player hits this one, it spawns Pow at the prefab's own position and
 * destroys itself.
 */
using UnityEngine;

public class Explode : MonoBehaviour {
    public GameObject Pow;

    private void OnCollisionEnter2D(Collision2D other) {
        if (other.gameObject.tag == "Player") {
            Instantiate(this.Pow);
            Destroy(gameObject);
        }
    }
}

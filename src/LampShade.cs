/*
 * When a Player-tagged collider enters its trigger, it plays its audio and pushes its own body
 * sideways with a force of 1000. The push goes leftward when the player's x velocity is negative.
 */
using UnityEngine;

public class LampShade : MonoBehaviour
{

    float force = 1000;

    void OnTriggerEnter2D (Collider2D other)
    {
        if (other.gameObject.tag == "Player") {
            GetComponent<AudioSource> ().Play ();
            Rigidbody2D rbody = this.GetComponent<Rigidbody2D> ();
            float x = force;
            Rigidbody2D playerBody = other.gameObject.GetComponent<Rigidbody2D> ();
            if (playerBody.velocity.x < 0)
                x = x * -1;
            rbody.AddForce (new Vector2 (x, 0));
        }
    }
}

/*
 * Restarts the attached AudioSource's clip whenever an object tagged Player collides.
 */
using UnityEngine;

public class PlaySoundOnContact : MonoBehaviour
{
    void OnCollisionEnter2D(Collision2D coll)
    {
        if (coll.gameObject.tag == "Player")
        {
            GetComponent<AudioSource>().Play();
        }
    }
}

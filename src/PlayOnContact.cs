/*
 * Plays soundToPlay whenever an object tagged Player collides; PlayOneShot lets overlapping hits
 * each sound.
 */
using UnityEngine;

[RequireComponent(typeof (AudioSource))]
public class PlayOnContact : MonoBehaviour
{
    public AudioClip soundToPlay;

    void OnCollisionEnter2D(Collision2D coll)
    {
        if (coll.gameObject.tag == "Player")
        {
            GetComponent<AudioSource>().PlayOneShot(soundToPlay);
        }
    }
}

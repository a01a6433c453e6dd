/*
 * Plays a chosen clip on every collision after the first; the first contact only arms it.
 */
using UnityEngine;
using UnityEngine.UI;

public class PlayNewSoundOnContact : MonoBehaviour
{
    public AudioClip AudioClip;

    private AudioSource audioSource;

    private bool hasContacted;

    void Start()
    {
        audioSource = GetComponent<AudioSource>();
        audioSource.clip = AudioClip;
    }

    void OnCollisionEnter2D(Collision2D coll)
    {
        if (hasContacted)
        {
            if (audioSource && audioSource.isActiveAndEnabled)
            {
                audioSource.Play();
            }
        }
        else
        {
            // The first collision is silent; the second and every later one plays the clip.
            hasContacted = true;
        }
    }
}

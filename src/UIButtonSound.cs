/*
 * Plays a click sound on each tap by loading DownSound into the GameController's shared audio
 * source at half volume. This object's own AudioSource is only set not to play on awake.
 */
using UnityEngine;
using UnityEngine.EventSystems;

[RequireComponent(typeof(AudioSource))]
public class UIButtonSound : MonoBehaviour, IPointerClickHandler {

    public AudioClip UpSound;
    public AudioClip DownSound;

    AudioSource audioSource;
    
    // Use this for initialization
    void Start()
    {
        audioSource = GetComponent<AudioSource>();
        audioSource.playOnAwake = false;
    }
    
    public void OnPointerClick (PointerEventData eventData)
    {
        PlayTheSound();
    }

    void PlayTheSound()
    {
        // Because the source is shared, each click restarts it and cuts off whatever it was
        // playing.
        GameController.Instance.audioSource.clip = DownSound;
        GameController.Instance.audioSource.volume = 0.5f;
        GameController.Instance.audioSource.Play();
    }
}

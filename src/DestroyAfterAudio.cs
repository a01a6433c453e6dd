/*
 * Destroys the object after its AudioSource clip's length, counted from Start.
 */
using UnityEngine;

public class DestroyAfterAudio : MonoBehaviour {

	void Start () 
	{
		AudioClip _audio = GetComponent<AudioSource>().clip;

		Destroy( gameObject, _audio.length );	
	}
}

/*
 * Plays the clip after a random 5 to 12 second delay. Each play schedules the next one, so the
 * sound repeats for as long as the object lives.
 */
using UnityEngine;

public class CatSound : MonoBehaviour {

	public AudioClip sound;
	AudioSource audioSource;

	float minSoundTime = 5.0f;
	float maxSoundTime = 12.0f;

	void Start () {

		audioSource = GetComponent<AudioSource>();

		float random = Random.Range(minSoundTime, maxSoundTime);
		Invoke("MakeCatSound", random);
	}

	void MakeCatSound()
	{
		audioSource.PlayOneShot(sound);

		float random = Random.Range(minSoundTime, maxSoundTime);
		Invoke("MakeCatSound", random);

	}
}

/*
 * Plays the attached sound for the first time after startTime seconds and then every repeatRate
 * seconds.
 */
using UnityEngine;

public class PendulumSound : MonoBehaviour 
{
	public float startTime;
	public float repeatRate;

	AudioSource audioSource;

	void Start () 
	{
		audioSource = GetComponent<AudioSource>();

		// The delay comes first; InvokeRepeating with 0 then plays at once and keeps repeating.
		Invoke("StartRepeating", startTime);
	}

	void StartRepeating ()
	{
		InvokeRepeating("Whoosh", 0.0f, repeatRate);
	}

	void Whoosh ()
	{
		audioSource.Play();
	}
}

/*
 * Each trigger entry flips the switch. A flip plays the attached audio, rotates switchGameObject
 * by rotateBy over half a second, and turns the scene's Electric object on or off.
 */
using UnityEngine;

public class ACSwitch : MonoBehaviour {

	/// <summary>
	/// This starts false, so the first flip rotates by +rotateBy and calls On.
	/// </summary>
	bool isSwitched;
	public float rotateBy;
	public GameObject switchGameObject;
	Electric electricObject;

	void Start()
	{
		electricObject = FindObjectOfType<Electric>();
	}

	void OnTriggerEnter2D(Collider2D other)
	{
		FlipTheSwitch();
	}

	public void FlipTheSwitch()
	{
		isSwitched = !isSwitched;
		PlaySound();
		
		if( isSwitched )
		{
			iTween.RotateAdd(switchGameObject, new Vector3(0f, 0f, rotateBy), .5f);
			electricObject.On();
		}
		else
		{
			iTween.RotateAdd(switchGameObject, new Vector3(0f, 0f, -rotateBy), .5f);
			electricObject.Off();
		}
	}

	void PlaySound()
	{
		GetComponent<AudioSource>().Play();
	}
}

/*
 * While shake_intensity is positive, each frame puts the object at a random offset from the saved
 * origin and lowers the intensity by shake_decay. Shake uses 0.2 and 0.01, which gives about 20
 * frames.
 */
using UnityEngine;

public class CameraShake : MonoBehaviour {

	public float shake_decay;
	public float shake_intensity;

	Vector3 originPosition;
	Quaternion originRotation;

	void Start ()
	{
		originPosition = transform.position;
	}

	void Update ()
	{
		if (shake_intensity > 0){
			transform.position = originPosition + Random.insideUnitSphere * shake_intensity;
			shake_intensity -= shake_decay;
		}
	}

	public void Shake()
	{
		originPosition = transform.position;
		shake_intensity = 0.2f;
		shake_decay = 0.01f;
	}

}

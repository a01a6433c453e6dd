/*
 * Each frame, puts the eyes at their Awake offset from Body and faces them by setting x scale.
 * Scale x becomes -1 when Body's horizontal velocity is below -0.5 and 1 when it is above 0.5.
 * Between those values, the last facing is kept.
 */
using UnityEngine;

public class DoodleEyes : MonoBehaviour {

	public GameObject Body;
	Vector3 eyesOffset;
	Rigidbody2D rigidBody;
	float buffer = 0.5f;
	public float dynamicLookAmount = 0.01f;
	public float smoothTime = 0.3f;

	void Awake () 
	{
		eyesOffset = transform.position - Body.transform.position;
		rigidBody = Body.GetComponent<Rigidbody2D>();
	}
	
	void Update () 
	{
		Vector2 currentVelocity = rigidBody.velocity;

		Vector3 newPos = Body.transform.position + eyesOffset;
		transform.position = newPos;

		if( currentVelocity.x < -buffer  )
		{
			transform.localScale = new Vector3(-1, transform.localScale.y);	
		}

		if( currentVelocity.x > buffer )
		{
			transform.localScale = new Vector3(1, transform.localScale.y);	
		}
	}
}

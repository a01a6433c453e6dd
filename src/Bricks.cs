/*
 * Any collision schedules a fall 0.3 seconds later, which removes the box collider and makes the
 * body dynamic.
 */
using UnityEngine;

public class Bricks : MonoBehaviour {

	void OnCollisionEnter2D(Collision2D coll)
	{
		Invoke("Fall", 0.3f);
	}

	void Fall()
	{
		Destroy(GetComponent<BoxCollider2D>());
		GetComponent<Rigidbody2D>().isKinematic = false;
	}
	
}

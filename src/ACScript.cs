/*
 * Holds a public force value; both 2D trigger handlers have empty bodies.
 */
using UnityEngine;

public class ACScript : MonoBehaviour {

	public float ACForce;

	void OnTriggerEnter2D(Collider2D other)
	{
		
	}

	void OnTriggerExit2D(Collider2D coll)
	{
		
	}
	
}

/*
 * Puts ThingToMakeStationary back at its Start offset from Body on every physics step. The public
 * eyesStart is overwritten at Start.
 */
using UnityEngine;

public class DoodleStationary : MonoBehaviour {

	public GameObject Body;
	public GameObject ThingToMakeStationary;
	public Vector3 eyesStart;

	void Start () {

		eyesStart = ThingToMakeStationary.transform.position - Body.transform.position;
		
	}

	void FixedUpdate()
	{
		ThingToMakeStationary.transform.position = Body.transform.position + eyesStart;
	}
	
}

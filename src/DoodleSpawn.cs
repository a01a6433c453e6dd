using UnityEngine;

public class DoodleSpawn : MonoBehaviour {

	public GameObject Doodle;

	// Use this for initialization
	void Start () {

		// Instantiated without a parent.
		Instantiate( Doodle, transform.position, Quaternion.identity );

	}
}

using UnityEngine;

public class DoodleSpawn : MonoBehaviour {

	public GameObject Doodle;

	// Use this for initialization
	void Start () {

		// The doodle goes with the spawn that made it.
		Instantiate( Doodle, transform.position, Quaternion.identity ).transform.parent = transform;

	}
}

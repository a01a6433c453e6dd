using UnityEngine;

/// <summary>
/// Has no behaviour of its own; any use comes from its presence on an object.
/// </summary>
public class WireSpot : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}

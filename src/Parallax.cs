using UnityEngine;

public class Parallax : MonoBehaviour 
{
	public float speed;
	public Transform target;

	// Use this for initialization
	void Start () 
	{
	
	}
	
	// Update is called once per frame
	void Update () 
	{
		// Only x follows the target, scaled by speed: target x 10 at speed 0.5 gives 5.
		transform.position = new Vector3(target.transform.position.x*speed, transform.position.y, transform.position.z);
	}
}

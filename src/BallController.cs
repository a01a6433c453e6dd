/*
 * Moves the Ball object to SpawnPoint's position once, at Start.
 */
using UnityEngine;

public class BallController : MonoBehaviour {

	public Transform SpawnPoint;
	public GameObject Ball;

	void Start () 
	{
		Ball.transform.position = SpawnPoint.position;
	}
}

using UnityEngine;

/// <summary>
/// Marker only; BrickMask reads its position.
/// </summary>
public class BrickSpot : MonoBehaviour {

	/*
	 * Script to mark brick point in level editor
	 */

	void Start () {
		
	}
	
	void Update () {
		
	}
}

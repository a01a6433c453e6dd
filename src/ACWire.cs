/*
 * At Start, runs a LineRenderer through this object's position and then its children's positions,
 * in hierarchy order. The points are read only once.
 */
using System.Collections.Generic;
using UnityEngine;

public class ACWire : MonoBehaviour {

	Transform[] points;

	void Start () 
	{
		points = GetComponentsInChildren<Transform>();
		List<Vector3> positions = new List<Vector3>();

		foreach( Transform t in points )
		{
			positions.Add(t.position);
		}

		GetComponent<LineRenderer>().SetVertexCount(positions.Count);
		GetComponent<LineRenderer>().SetPositions(positions.ToArray());
	}
	
	void Update ()
	{
		
	}
}

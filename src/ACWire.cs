using System.Collections.Generic;
using UnityEngine;

public class ACWire : MonoBehaviour {

	Transform[] points;

	void Start () 
	{
		// GetComponentsInChildren includes this object's own transform, so the line starts at the
		// parent position.
		points = GetComponentsInChildren<Transform>();
		List<Vector3> points2 = new List<Vector3>();

		foreach( Transform t in points )
		{
			points2.Add(t.position);
		}

		// Vertex count must be set before SetPositions, or extra points are dropped.
		GetComponent<LineRenderer>().SetVertexCount(points2.Count);
		GetComponent<LineRenderer>().SetPositions(points2.ToArray());
	}
	
	void Update ()
	{
		
	}
}

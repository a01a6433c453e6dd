/*
 * Rebuilds this object's outline mesh from the MeshPoints on the object named "Mask-Points". It
 * destroys the old renderer and filter, jitters the closed point loop, builds a mesh with
 * MaskGenerator and adds a new renderer using OutlineMaterial. This runs in edit mode, at Start,
 * and on every frame while needsMeshUpdate stays set.
 */
using System.Collections.Generic;
using UnityEngine;

[ExecuteInEditMode]
public class BoundsGenerator : MonoBehaviour 
{
	public Material OutlineMaterial;
	public bool needsMeshUpdate;


	void Start () 
	{
		GenerateBounds();
	}

	public void GenerateBounds()
	{
		MeshRenderer renderer = gameObject.GetComponent<MeshRenderer>();
		DestroyImmediate(renderer);
		MeshFilter meshFilter = gameObject.GetComponent<MeshFilter>();
		DestroyImmediate(meshFilter);

		MeshPoints pointParent = GameObject.Find("Mask-Points").GetComponent<MeshPoints>();
		List<Vector2> vertexPositions = pointParent.GetPoints();

		// Repeating the first point closes the loop. Jitter is applied afterwards, so the closing
		// point gets its own offset and may not land exactly on the first.
		vertexPositions.Add(vertexPositions[0]);

		Vector2[] pointsArray = vertexPositions.ToArray();
		for( int i = 0; i < pointsArray.Length; i++ )
		{
			Vector2 point = pointsArray[i];
			// Each axis moves by up to 0.1 either way, and the values are new on every rebuild.
			float newX = Random.Range(-0.1f, 0.1f);
			float newY = Random.Range(-0.1f, 0.1f);

			pointsArray[i] = new Vector2(point.x + newX, point.y + newY);
		}

		MaskGenerator mGen = new MaskGenerator();
		Mesh mask = mGen.CreateMeshFromPoints(pointsArray);

		gameObject.AddComponent(typeof(MeshRenderer));
		MeshRenderer meshRenderer = gameObject.GetComponent<MeshRenderer>();
		meshRenderer.material = OutlineMaterial;
		MeshFilter newMesh = gameObject.AddComponent(typeof(MeshFilter)) as MeshFilter;
		newMesh.mesh = mask;	
	}

	void Update ()
	{
		if( needsMeshUpdate )
		{
			GenerateBounds();
		}
	}

}

/*
 * Builds a brick shape from the BrickSpot children, in hierarchy order. Their positions form a
 * polygon closed by repeating the first spot. The closed array goes to the generator for the
 * collider, and the open array is triangulated into a mesh drawn with brickMaterial. The renderer
 * and filter are destroyed and added again on each build, which runs at Start in edit and play
 * mode and every frame while needsMeshUpdate is set.
 */
using System.Collections.Generic;
using UnityEngine;

[ExecuteInEditMode]
public class BrickMask : MonoBehaviour 
{
	public GeneratePolygonCollider generator;
	public Material brickMaterial;	
	public bool needsMeshUpdate;

	private BrickSpot[] spots;

	void Start () {
		GenerateMesh();
	}

	void GenerateMesh()
	{
		spots = GetComponentsInChildren<BrickSpot>();

		MeshRenderer renderer = gameObject.GetComponent<MeshRenderer>();
		DestroyImmediate(renderer);
		MeshFilter meshFilter = gameObject.GetComponent<MeshFilter>();
		DestroyImmediate(meshFilter);

		List<Vector3> vertexPositions = new List<Vector3>();
		foreach( BrickSpot spot in spots )
		{
			vertexPositions.Add(spot.transform.position);
		}

		// At least one BrickSpot child is needed; with none, spots[0] throws.
		vertexPositions.Add(spots[0].transform.position);

		Vector2[] pointsArray = new Vector2[vertexPositions.Count];
		int i = 0;
		foreach( Vector3 vec in vertexPositions )
		{
			// Converting Vector3 to Vector2 drops z, so the collider and mesh are flat in the xy
			// plane.
			pointsArray[i] = vec;
			i++;
		}

		generator.CreateColliderWithPoints(pointsArray);

		// meshVertices aliases pointsArray, so Resize makes a copy without the closing duplicate;
		// with three spots, 4 points become 3 for triangulation.
		Vector2[] meshVertices = pointsArray;
		System.Array.Resize(ref meshVertices, meshVertices.Length - 1);

		Mesh mask = CreateMeshFromPoints(meshVertices);

		gameObject.AddComponent(typeof(MeshRenderer));
		MeshRenderer meshRenderer = gameObject.GetComponent<MeshRenderer>();
		meshRenderer.material = brickMaterial;
		MeshFilter newMesh = gameObject.AddComponent(typeof(MeshFilter)) as MeshFilter;
		newMesh.mesh = mask;	
	}

	/// <summary>
	/// The indices from Triangulator point into points, so vertices keep the same order with z set
	/// to 0. Normals and bounds are recomputed only after the triangles are assigned.
	/// </summary>
	public Mesh CreateMeshFromPoints(Vector2[] points)
	{
		Triangulator tr = new Triangulator (points);
		int[] indices = tr.Triangulate ();

		Vector3[] vertices = new Vector3[points.Length];
		for (int i = 0; i < vertices.Length; i++) {
			vertices [i] = new Vector3 (points [i].x, points [i].y, 0);
		}

		Mesh msh = new Mesh ();
		msh.vertices = vertices;
		msh.triangles = indices;

		msh.RecalculateNormals ();
		msh.RecalculateBounds ();

		return msh;
	}

	void Update ()
	{
		if( needsMeshUpdate )
		{
			Debug.Log("Updating Mesh");
			GenerateMesh();
		}
	}
}

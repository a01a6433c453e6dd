/*
 * Builds the level mask from the points tagged MaskPoint, which it gathers through the MeshPoints
 * component on the "Mask-Points" object. The closed loop of points goes to the collider generator.
 * The open polygon is triangulated into a mesh that replaces this object's renderer and filter.
 * The component also runs in the editor, where setting needsMeshUpdate rebuilds the mask every
 * frame until the flag is cleared.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

[ExecuteInEditMode]
public class MaskGenerator : MonoBehaviour 
{
	private static float gridWidth = 7.0f;
	private static float gridHeight = 4.0f;

    public bool needsMeshUpdate = false;

    private MeshPoints meshPoints;

    public Material maskMaterial;

    public GeneratePolygonCollider generator;
	
	/// <summary>
	/// Half the grid size, (3.5, 2), used to centre grid coordinates on the origin.
	/// </summary>
	private Vector2 gridOffset = new Vector2(gridWidth/2, gridHeight/2);

	// Use this for initialization
	void Start () 
	{
        // Clears the flag whenever the component starts, so a saved true value does not keep
        // triggering rebuilds.
        needsMeshUpdate = false;
	}

    /// <summary>
    /// The Triangulator's indices refer to positions in points, so the vertex array keeps the same
    /// order. z is 0, so the mesh lies flat.
    /// </summary>
    public Mesh CreateMeshFromPoints(Vector2[] points)
    {
        Triangulator tr = new Triangulator(points);
        int[] indices = tr.Triangulate();

        Vector3[] vertices = new Vector3[points.Length];
        for (int i = 0; i < vertices.Length; i++)
        {
            vertices[i] = new Vector3(points[i].x, points[i].y, 0);
        }

        Mesh msh = new Mesh();
        msh.vertices = vertices;
        msh.triangles = indices;
        msh.RecalculateNormals();
        msh.RecalculateBounds();

        return msh;
    }

    public void GenerateMask()
    {
        MeshRenderer renderer = gameObject.GetComponent<MeshRenderer>();
        // Removing the old renderer and filter first means fresh ones can be added below without
        // duplicates.
        DestroyImmediate(renderer);

        MeshFilter filter = gameObject.GetComponent<MeshFilter>();
        // The old mask mesh goes with its filter, so rebuilding leaves no orphaned meshes.
        if (filter != null) DestroyImmediate(filter.mesh);
        DestroyImmediate(filter);

        meshPoints = GameObject.Find("Mask-Points").GetComponent<MeshPoints>();

        List<Vector2> pointsList = meshPoints.GetPoints();
        // Repeating the first point closes the outline for the collider: points A, B, C reach it
        // as A, B, C, A.
        pointsList.Add(pointsList[0]);

        Vector2[] points = pointsList.ToArray();

        if (generator) 
        {
            generator.CreateColliderWithPoints(points);
        }

        Vector2[] meshVertices = points;
        // Drops the repeated point again so the mesh polygon uses each vertex once.
        Array.Resize(ref meshVertices, meshVertices.Length-1);
        
        Mesh msh = CreateMeshFromPoints(meshVertices);
        gameObject.AddComponent(typeof(MeshRenderer));

        MeshRenderer mshRenderer = GetComponent<MeshRenderer>();
        mshRenderer.material = maskMaterial;

		MeshFilter filt = gameObject.AddComponent(typeof(MeshFilter)) as MeshFilter;

        filt.mesh = msh;
    }

	public Vector2 createGridPoint (float x, float y)
	{
		// Halves the grid coordinates, then shifts them by gridOffset; (2, 2) becomes (1, 1) −
		// (3.5, 2) = (−2.5, −1).
		return new Vector2(x * 0.5f, y * 0.5f) - gridOffset;
	}

	// Update is called once per frame
    void Update()
    {
        // The flag stays true until something clears it, so the mask is rebuilt every frame while
        // it is set.
        if (needsMeshUpdate == true)
        {
            Debug.Log("Updating Mesh");

            GenerateMask();
        }
    }
}

using UnityEngine;

[RequireComponent(typeof(TrailRenderer))]
public class TrailSortingLayer : MonoBehaviour {
	/// <summary>
	/// layerName must match an existing sorting layer; layerNumber sets the order within that
	/// layer.
	/// </summary>
	public string layerName;
	public int layerNumber;
	
	// Awake is called before Start() / any Update() methods are called
	void Awake () {
		TrailRenderer trailRenderer = GetComponent<TrailRenderer>();
		trailRenderer.sortingLayerName = layerName;
		trailRenderer.sortingOrder = layerNumber;
	}
}

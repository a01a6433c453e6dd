/*
 * Copies the configured sorting layer name and order onto this object's LineRenderer when it
 * wakes, in edit mode as well as play mode.
 */
using UnityEngine;

[ExecuteInEditMode]
public class LineRendererSortOrder : MonoBehaviour
{
	public string layerName;
	public int layerOrder;

	private void Awake()
	{
		LineRenderer renderer = this.GetComponent<LineRenderer>();
		renderer.sortingLayerName = layerName;
		renderer.sortingOrder = layerOrder;
	}
}

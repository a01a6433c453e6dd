/*
 * In Start, and in edit mode too, puts this particle system's renderer on the configured sorting
 * layer and order.
 */
using UnityEngine;

[ExecuteInEditMode]
public class ParticleLayerScript : MonoBehaviour
{
    public string LayerName;
    public int Order;

    void Start()
    {
        Renderer rend = this.GetComponent<ParticleSystem>().GetComponent<Renderer>();
        rend.sortingLayerName = LayerName;
        rend.sortingOrder = Order;
    }
}

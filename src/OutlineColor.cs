/*
 * Gives this object's LineRenderer the outline material for the current world, one material per
 * ten levels; CurrentLevel 25 picks worldOutlines[2].
 */
using UnityEngine;

public class OutlineColor : MonoBehaviour
{
    public Material[] worldOutlines;

    void Start()
    {
        int currentWorld = GameController.Instance.CurrentLevel / 10;

        LineRenderer lr = this.GetComponent<LineRenderer>();
        lr.material = worldOutlines[currentWorld];
    }
}

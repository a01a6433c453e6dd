using UnityEngine;

/// <summary>
/// Smoothly follows the target in x and y, keeping the camera's own z.
/// </summary>
public class SmoothCamera2D : MonoBehaviour
{
    public Transform target;
    public float dampTime = 0.15f;

    private Vector3 velocity = Vector3.zero;

    void Update()
    {
        if (target == null)
        {
            return;
        }
        Vector3 destination = new Vector3(target.position.x, target.position.y, transform.position.z);
        transform.position = Vector3.SmoothDamp(transform.position, destination, ref velocity, dampTime);
    }
}

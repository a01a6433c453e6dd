/*
 * Destroys its game object once the attached particle system reports that it is no longer alive,
 * checking every frame.
 */
using UnityEngine;

public class ParticleSystemAutoDestroy : MonoBehaviour
{
    private ParticleSystem ps;

    public void Start()
    {
        ps = GetComponent<ParticleSystem>();
    }

    public void Update()
    {
        // If there is no ParticleSystem, this check never destroys the object.
        if (ps)
        {
            if (!ps.IsAlive())
            {
                Destroy(gameObject);
            }
        }
    }
}

using UnityEngine;

/// <summary>
/// Holds no logic; it exists only as a component to attach to objects.
/// </summary>
public class LaunchPoint : MonoBehaviour
{

    // Use this for initialization
    void Start ()
    {
		
    }
	
    // Update is called once per frame
    void Update ()
    {
		
    }
}

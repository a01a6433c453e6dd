/*
 * Component whose only member, OnDestroy, has an empty body.
 */
using UnityEngine;

public class YarnBall : MonoBehaviour {

    void OnDestroy()
    {
        
    }
}

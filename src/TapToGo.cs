/*
 * Keeps this body kinematic until it is touched, then hands it over to physics.
 */
using UnityEngine;
using HedgehogTeam.EasyTouch;

public class TapToGo : MonoBehaviour {
    
    Rigidbody2D rb;

    void Start()
    {
        rb = GetComponent<Rigidbody2D>();    
    }

    void OnEnable()
    {
        EasyTouch.On_TouchStart += HandleOn_TouchStart;
    }

    void OnDisable()
    {
        EasyTouch.On_TouchStart -= HandleOn_TouchStart;
    }

    void HandleOn_TouchStart(Gesture gesture)
    {
        if(gesture.pickedObject == gameObject)
        {            
            rb.isKinematic = false;
            // Unsubscribing here makes the release happen once, though re-enabling the component
            // subscribes again.
            EasyTouch.On_TouchStart -= HandleOn_TouchStart;
        }
    }
}

/*
 * Steers this object with horizontal swipes by setting its ConstantForce2D to a unit push left or
 * right. Other swipe directions leave the force as it was.
 */
using UnityEngine;
using HedgehogTeam.EasyTouch;

public class SwipeControlls : MonoBehaviour {

    ConstantForce2D cf2d;

    void Start()
    {
        cf2d = GetComponent<ConstantForce2D>();
    }

    void OnEnable()
    {
        // Subscribing here and removing in OnDisable keeps a disabled object from reacting to
        // swipes.
        EasyTouch.On_Swipe += HandleOn_Swipe;
    }
    
    void OnDisable()
    {
        
        EasyTouch.On_Swipe -= HandleOn_Swipe;
    }

    void HandleOn_Swipe(Gesture gesture)
	{
	    if( gesture.swipe == EasyTouch.SwipeDirection.Left)
	    {
            cf2d.force = new Vector2(-1f, 0f);
	    }
        else if (gesture.swipe == EasyTouch.SwipeDirection.Right)
        {
            cf2d.force = new Vector2(1f, 0f);
        }
	}

}

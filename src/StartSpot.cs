/*
 * Starts the yarn ball when the player touches or swipes this object. It stops listening to touch
 * events, removes the hand object and the hinge in hingeToDestroy, plays this object's sound and
 * turns on the camera's SmoothCamera2D.
 */
using UnityEngine;
using HedgehogTeam.EasyTouch;

public class StartSpot : MonoBehaviour {

    public HingeJoint2D hingeToDestroy;

    GameObject hand;

    void Start()
    {
        // The hand is looked up once by the name of a spawned prefab instance.
        hand = GameObject.Find("Hand(Clone)");    
    }

    void OnEnable()
    {        
        EasyTouch.On_TouchStart += HandleOn_TouchStart;
        EasyTouch.On_Swipe += HandleOn_Swipe;
    }

    void OnDisable()
    {
        
        EasyTouch.On_TouchStart -= HandleOn_TouchStart;
        EasyTouch.On_Swipe -= HandleOn_Swipe;
    }

    void HandleOn_Swipe(Gesture gesture)
    {
        // Swipes match on the object picked now, while touch starts match on the object picked
        // when the touch began.
        if(gesture.GetCurrentPickedObject() == gameObject)
        {
            StartYarnBall();
        }
    }

    void HandleOn_TouchStart(Gesture gesture)
    {
        if(gesture.pickedObject == gameObject)
        {
            StartYarnBall();            
        }
    }

    void StartYarnBall()
    {
        // Unsubscribing first makes the start happen once, because later touches and swipes no
        // longer reach this object.
        OnDisable();
        Destroy(hand);
        Destroy(hingeToDestroy);
        GetComponent<AudioSource>().Play();
        Camera.main.GetComponent<SmoothCamera2D>().enabled = true;
    }

}

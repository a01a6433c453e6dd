/*
 * Moves this object with EasyTouch drags, and handlers are attached only while it is enabled. A
 * drag start on this object records the finger and the offset from the touch point. Later drags by
 * that finger keep that offset.
 */
using UnityEngine;
using HedgehogTeam.EasyTouch;

/*
 * Placed on the bridge, allows player to move the bridge with his fingers
 */

public class DragScript : MonoBehaviour {

	Vector3 deltaPosition;
	/// <summary>
	/// Defaults to 0, so before any drag start, a drag by finger 0 on this object moves it with a
	/// zero offset.
	/// </summary>
	int fingerIndex;

	void OnEnable()
	{
		HedgehogTeam.EasyTouch.EasyTouch.On_Drag += HandleOn_Drag;
		HedgehogTeam.EasyTouch.EasyTouch.On_DragStart += HandleOn_DragStart;
	}

	void OnDisable()
	{
		HedgehogTeam.EasyTouch.EasyTouch.On_Drag -= HandleOn_Drag;
		HedgehogTeam.EasyTouch.EasyTouch.On_DragStart -= HandleOn_DragStart;
	}

	void HandleOn_DragStart(HedgehogTeam.EasyTouch.Gesture gesture)
	{
		if (gesture.pickedObject == this.gameObject)
		{
			fingerIndex = gesture.fingerIndex;
			Vector3 position = gesture.GetTouchToWorldPoint (gesture.pickedObject.transform.position);
			deltaPosition = position - transform.position;
		}
	}


	void HandleOn_Drag (HedgehogTeam.EasyTouch.Gesture gesture)
	{
		if ((gesture.pickedObject == this.gameObject) && fingerIndex == gesture.fingerIndex)
		{
			Vector3 position = gesture.GetTouchToWorldPoint (gesture.pickedObject.transform.position);
			// Subtracting the stored offset keeps the grabbed point under the finger instead of
			// snapping the object's centre to it.
			transform.position = position - deltaPosition;
		}
	}
	
}

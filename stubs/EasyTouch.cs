// Stand-in for the EasyTouch touch input library: plain; the host raises the events with a Gesture it fills in.
using UnityEngine;

namespace HedgehogTeam.EasyTouch
{
    public class EasyTouch
    {
        public delegate void GestureHandler(Gesture gesture);

        public static GestureHandler On_TouchStart;
        public static GestureHandler On_Drag;
        public static GestureHandler On_DragStart;
        public static GestureHandler On_Swipe;

        public enum SwipeDirection
        {
            None,
            Left,
            Right,
            Up,
            Down,
            UpLeft,
            UpRight,
            DownLeft,
            DownRight,
            Other
        }
    }

    public class Gesture
    {
        public int fingerIndex;
        public Vector2 position;
        public GameObject pickedObject;
        public EasyTouch.SwipeDirection swipe;

        // The touch's screen position taken into the world at the depth of the given point.
        public Vector3 GetTouchToWorldPoint(Vector3 position3D)
        {
            Camera camera = Camera.main;
            float depth = position3D.z - camera.transform.position.z;
            return camera.ScreenToWorldPoint(new Vector3(position.x, position.y, depth));
        }

        public GameObject GetCurrentPickedObject()
        {
            return pickedObject;
        }
    }
}

/*
 * Scales this object itself up to 1.1 on press and back to 1 on release, each over one second with
 * elastic easing.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class UIButtonAnimationFlat : MonoBehaviour, IPointerUpHandler, IPointerDownHandler {

    public void OnPointerUp (PointerEventData eventData)
    {
        animateUp();
    }

    public void OnPointerDown (PointerEventData eventData)
    {
        animateDown();
    }

    void animateDown()
    {
        // Setting both x and y keeps the button's proportions while it grows.
        iTween.ScaleTo(gameObject, iTween.Hash ("x", 1.1f, "y", 1.1f, "time", 1f, "easetype", iTween.EaseType.easeOutElastic));
    }
    void animateUp()
    {
        iTween.ScaleTo(gameObject, iTween.Hash("x", 1f, "y", 1f, "time", 1f, "easetype", iTween.EaseType.easeOutElastic));
    }
}

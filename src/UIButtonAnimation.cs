/*
 * Grows this button's first child to 1.1 times on press and eases it back to normal size on
 * release, with a one-second elastic iTween.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class UIButtonAnimation : MonoBehaviour, IPointerUpHandler, IPointerDownHandler {
    GameObject imageToAnimate;

    // Use this for initialization
	void Start ()
    {
        // Needs at least one child, and it is the first child that gets scaled, not this object.
        imageToAnimate = gameObject.transform.GetChild(0).gameObject;
	}

	public void OnPointerUp (PointerEventData eventData)
    {
        iTween.ScaleTo(imageToAnimate, iTween.Hash("y", 1f, "x", 1f, "time", 1f, "easetype", iTween.EaseType.easeOutElastic));
    }

    public void OnPointerDown (PointerEventData eventData)
    {
        iTween.ScaleTo(imageToAnimate, iTween.Hash ("y", 1.1f, "x", 1.1f, "time", 1f, "easetype", iTween.EaseType.easeOutElastic));
    }
}

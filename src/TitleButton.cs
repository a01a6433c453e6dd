/*
 * Squashes this button vertically to 0.8 on press and springs it back to 1 on release, using an
 * elastic iTween scale over 0.6 seconds.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class TitleButton : MonoBehaviour, IPointerUpHandler, IPointerDownHandler {
    GameObject imageToAnimate;
    
    void Start ()
    {
        imageToAnimate = gameObject;
    }   
    
    public void OnPointerUp(PointerEventData eventData)
    {
        animateUp();
    }

    public void OnPointerDown(PointerEventData eventData)
    {
        animateDown();
    }

    void animateUp()
    {
        // Only y is given, so the button's width is left as it is.
        iTween.ScaleTo(imageToAnimate, iTween.Hash("y", 1f, "time", .6f, "easetype", iTween.EaseType.easeOutElastic));
    }

    void animateDown()
    {
        iTween.ScaleTo(imageToAnimate, iTween.Hash("y", 0.8f, "time", .6f, "easetype", iTween.EaseType.easeOutElastic));
    }
}

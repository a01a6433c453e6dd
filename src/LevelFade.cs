/*
 * Plays the FadeIn and FadeOut animator states. When FadeInComplete runs, it first calls the
 * assigned fadeDelegate and then starts the fade-out, so the delegate's work happens between the
 * two fades.
 */
using UnityEngine;

public class LevelFade : MonoBehaviour {

    public FadeDelegate fadeDelegate;
    private Animator animator;
    public delegate void FadeDelegate();
	// Use this for initialization
	void Start () {
        animator = GetComponent<Animator> ();
	}

    public void FadeIn(){
        animator.Play ("FadeIn");
    }

    public void FadeOut(){
        animator.Play ("FadeOut");
    }

    public void FadeInComplete(){
        Debug.Log ("fadeInComplete");
        fadeDelegate ();
        FadeOut ();
    }

    public void FadeOutComplete(){
        Debug.Log ("fadeOutComplete");
    }
}

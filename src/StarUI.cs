/*
 * Switches a star's look by playing named states on the Animator that Start caches from this
 * object.
 */
using UnityEngine;

public class StarUI : MonoBehaviour {

    public GameObject ActiveStar;
    public GameObject InactiveStar;

    Animator animator;

    void Start()
    {
        animator = GetComponent<Animator>();
    }

	public void On()
    {
        animator.Play("StarUI");
    }

    public void Off()
    {
        if (animator)
        animator.Play("StarUIOff");
    }
}

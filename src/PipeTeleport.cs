/*
 * Sends the player through a pipe. Entering the trigger hides the player and plays the pipe
 * animation. 0.76 seconds later the player reappears at ExitPoint, moving at 5 units per second
 * along the pipe's facing. ObjectToTeleport carries the player from the trigger to the delayed
 * Teleport call.
 */
using UnityEngine;

public class PipeTeleport : MonoBehaviour
{
	public GameObject EntryPoint;
	public GameObject ExitPoint;
    private GameObject ObjectToTeleport;
    private tk2dSpriteAnimator animator;

    void Start()
    {
        animator = GetComponent<tk2dSpriteAnimator>();
    }

    void OnTriggerEnter2D(Collider2D other)
    {
        if (other.gameObject.tag == "Player")
        {
            ObjectToTeleport = other.gameObject;

            // Deactivating the player hides it and stops its physics until Teleport turns it back
            // on.
            ObjectToTeleport.SetActive(false);

            animator.Play();

            Invoke("Teleport", 0.76f);
        }
    }

    void Teleport()
    {
        Rigidbody2D rb = ObjectToTeleport.GetComponent<Rigidbody2D>();

        ObjectToTeleport.transform.position = ExitPoint.transform.position;
        ObjectToTeleport.SetActive(true);

        float exitVelocity = 5;

        // A negative x scale marks a mirrored pipe, so the exit velocity points along −right.
        if (transform.localScale.x < 0)
        {
            rb.velocity = -transform.right * exitVelocity;
        }
        else
        {
            rb.velocity = transform.right * exitVelocity;
        }
    }
}

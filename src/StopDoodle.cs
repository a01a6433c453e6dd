/*
 * Halts the doodle when the player collides with this object or StopHim is called. It shakes the
 * camera, vibrates if the setting allows, disables JumpAndMove, retags the doodle and zeroes its
 * sideways speed.
 */
using UnityEngine;

public class StopDoodle : MonoBehaviour {

    GameObject doodle;

    void Start()
    {
        // Cached once in Start, using the first object tagged Doodle.
        doodle = GameObject.FindGameObjectWithTag("Doodle");        
    }

    void OnCollisionEnter2D(Collision2D coll)
    {
        if(coll.gameObject.tag == "Player")
        {
            StopHim();
        }
    }

    public void StopHim()
    {
        Camera.main.gameObject.GetComponent<CameraShake>().Shake();
        
        if (GameController.Instance.vibrate)
        Handheld.Vibrate();
        JumpAndMove jaym = doodle.GetComponentInChildren<JumpAndMove>();
        jaym.enabled = false;
        jaym.gameObject.tag = "DoodleInactive";
        Rigidbody2D rb = jaym.gameObject.GetComponent<Rigidbody2D>();
        // Vertical velocity is kept, so the doodle still falls.
        rb.velocity = new Vector2(0, rb.velocity.y);
    }
}

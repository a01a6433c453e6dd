/*
 * Moves a Rigidbody2D body sideways at a set speed and makes it jump off walls or the ground when
 * the screen is touched. EasyTouch touch events reach HandleOn_TouchStart only while the component
 * is enabled. The first touch starts rightward motion, and later touches call TryJump. FixedUpdate
 * refreshes the left, right and down contact flags with zero-length circle casts against the
 * Bounds layer, and TryJump uses those flags. Each physics step then overwrites the horizontal
 * velocity with doodleSpeed.x.
 */
using UnityEngine;
using HedgehogTeam.EasyTouch;

public class JumpAndMove : MonoBehaviour
{
    private Rigidbody2D rb;
    public float speed = 3.2f;
    private bool canJump;
    private bool isFirstTap;
    public float jumpForce;
    private bool grounded;
    public bool left;
    public bool right;
    public bool down;
    /// <summary>
    /// Stays the zero vector until the first touch, so before then FixedUpdate holds the body's
    /// horizontal velocity at 0.
    /// </summary>
    private Vector2 doodleSpeed;
    private float castRadius = 0.11969444f;

    private Vector3 jumpCastOrigin = new Vector3(0, -0.07f, 0);
    private Vector3 leftCastOrigin = new Vector3(-0.07f, 0f, 0);
    private Vector3 rightCastOrigin = new Vector3(0.07f, 0f, 0);

    private void Start ()
    {
        isFirstTap = true;
        rb = this.GetComponent<Rigidbody2D>();
    }

    void OnEnable()
    {
        EasyTouch.On_TouchStart += HandleOn_TouchStart;
    }

    void OnDisable()
    {
        EasyTouch.On_TouchStart -= HandleOn_TouchStart;
    }

    void HandleOn_TouchStart(Gesture gesture)
    {
        if (isFirstTap) {
            isFirstTap = false;
            doodleSpeed = new Vector2 (speed, 0f);
        } else {
            TryJump ();
        }
    }

    void TryJump ()
    {
        // A wall hit changes direction only in the air. Touching the left wall sends the body
        // right at +speed and the right wall sends it left, while on the ground the direction is
        // kept.
        if (left && !down) {
            doodleSpeed = new Vector2 (speed, 0f);
        } else if (right && !down) {
            doodleSpeed = new Vector2 (-speed, 0f);
        }

        if (down || left || right) {
            JumpIt ();
        }
    }

    void JumpIt ()
    {
        // Vertical speed is cleared first, so the jump force gives the same lift whether the body
        // was falling or rising.
        rb.velocity = new Vector2 (rb.velocity.x, 0);
        rb.AddForce (new Vector2 (0, jumpForce));
    }

    bool isGrounded ()
    {
        return Physics2D.CircleCast(transform.position + jumpCastOrigin, castRadius, Vector3.down, 0f, 1 << LayerMask.NameToLayer("Bounds"));
    }

    bool hitLeftWall ()
    {
        return Physics2D.CircleCast(transform.position + leftCastOrigin, castRadius, Vector3.left, 0f, 1 << LayerMask.NameToLayer("Bounds"));
    }

    bool hitRightWall ()
    {
        return Physics2D.CircleCast(transform.position + rightCastOrigin, castRadius, Vector3.right, 0f, 1 << LayerMask.NameToLayer("Bounds"));

    }

    void OnDrawGizmos ()
    {
        Gizmos.color = Color.red;
        Gizmos.DrawWireSphere(transform.position + jumpCastOrigin, castRadius);

        Gizmos.color = Color.blue;
        Gizmos.DrawWireSphere(transform.position + leftCastOrigin, castRadius);
        Gizmos.DrawWireSphere(transform.position + rightCastOrigin, castRadius);
    }
    private void Update ()
    {
        
    }

    void FixedUpdate()
    {
        left = hitLeftWall ();
        right = hitRightWall ();
        down = isGrounded ();

        // While the body is falling, angular drag is raised to 33 to damp spinning. It returns to
        // 0 as soon as it rises or stops.
        if (rb.velocity.y < 0) {
            rb.angularDrag = 33f;
        } else {
            rb.angularDrag = 0.0f;
        }

        rb.velocity = new Vector2 (doodleSpeed.x, rb.velocity.y);
    }
}

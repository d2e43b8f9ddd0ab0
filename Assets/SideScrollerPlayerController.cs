/*
 * Update records a jump request only while grounded, and the next FixedUpdate applies it as an
 * upward force, so a press made between physics steps is not lost. FixedUpdate also tests the
 * ground with two circle probes, sets horizontal velocity from input, picks one of three airborne
 * animator states from vertical speed, and flips the sprite by negating scale x to match the input
 * direction. CameraControl reads the facing through GetFacingRight.
 */
using UnityEngine;

[RequireComponent(typeof(AudioSource))]
public class SideScrollerPlayerController : MonoBehaviour
{
    private Rigidbody2D rigidbody2d;
    public float jumpForce = 10f;
    public float horizontalJumpForceScale = 0.6f;
    public float maxCabSpeed = 1f;
    public float movementForce = 1f;
    public LayerMask whatIsGround;
    public float groundRadius = 1f;
    private Transform transform;
    private bool jump;
    public bool grounded;
    /// <summary>
    /// Starts false, so the first rightward input flips the scale once.
    /// </summary>
    private bool facingRight;
    private Transform groundFirstCheck;
    private Transform groundSecondCheck;
    private Animator animator;
    private AudioSource audio;
    public AudioClip jumpSound;

    void Awake()
    {
        audio = GetComponent<AudioSource>();
        rigidbody2d = GetComponent<Rigidbody2D>();
        // Find needs child objects named groundFirstCheck and groundSecondCheck.
        transform = GetComponent<Transform>();
        animator = GetComponent<Animator>();
        groundFirstCheck = transform.Find("groundFirstCheck");
        groundSecondCheck = transform.Find("groundSecondCheck");
    }

    void Update()
    {
        if (Input.GetButtonDown("Jump") && grounded)
        {
            // The sound plays only for the first press before the physics step consumes jump, so
            // repeated presses in that gap add neither sound nor force.
            if (!jump)
            {
                audio.PlayOneShot(jumpSound);
            }
            jump = true;
        }
    }

    void FixedUpdate()
    {       
        
        float horizontal = Input.GetAxis("Horizontal");
        grounded = IsGrounded();
        SetWalkSpeed();

        float xForce = 0f;
        // Input sets velocity only below maxCabSpeed; at or above it, xForce stays 0 and the body
        // keeps its current x velocity.
        if (Mathf.Abs(rigidbody2d.velocity.x)<maxCabSpeed)
        {
            xForce = maxCabSpeed*horizontal;
        }
        
        // Near-zero input leaves x velocity alone, so releasing the axis doesn't stop the body.
        if (Mathf.Abs(xForce) > 0.001f)
        { 
            rigidbody2d.velocity = new Vector2(xForce, rigidbody2d.velocity.y);
        }
        
        if (jump)
        {
			rigidbody2d.AddForce(Vector2.up * jumpForce);

            animator.SetTrigger("Jump");
            jump = false;
        }

        if (!grounded)
        {
            // Vertical speed between -15 and 15 counts as hanging; e.g. velocity.y 4 sets only
            // IsHanging.
            if (rigidbody2d.velocity.y < -15)
            {
                animator.SetBool("IsFalling", true);
                animator.SetBool("IsJumping", false);
                animator.SetBool("IsHanging", false);
            }
            else if (rigidbody2d.velocity.y > 15)
            {
                animator.SetBool("IsJumping", true);
                animator.SetBool("IsFalling", false);
                animator.SetBool("IsHanging", false);
            }
            else
            {
                animator.SetBool("IsJumping", false);
                animator.SetBool("IsFalling", false);
                animator.SetBool("IsHanging", true);
            }
        }
        else
        {
            animator.SetBool("IsFalling", false);
            animator.SetBool("IsJumping", false);
            animator.SetBool("IsHanging", false);
        }

        // Zero input keeps the current facing.
        if (horizontal > 0 && !facingRight)
            Flip();
        else if (horizontal < 0 && facingRight)
            Flip();
    }


    private void Flip()
    {
        facingRight = !facingRight;
        Vector3 scale = transform.localScale;
        scale.x *= -1;
        transform.localScale = scale;
    }

    /// <summary>
    /// Grounded if either probe's circle of groundRadius overlaps a collider in whatIsGround.
    /// </summary>
    private bool IsGrounded()
    {
        if (Physics2D.OverlapCircle(groundFirstCheck.position, groundRadius, whatIsGround))
        {
            return true;
        }
        if (Physics2D.OverlapCircle(groundSecondCheck.position, groundRadius, whatIsGround))
        {
            return true;
        }

        return false;
    }

    protected void SetWalkSpeed()
    {
        animator.SetFloat("Speed", rigidbody2d.velocity.magnitude);
    }

    public bool GetFacingRight()
    {
        return facingRight;
    }
}

using UnityEngine;

/// <summary>
/// This baseclass handles player input, movement and animations
/// It can be changed and subclassed to modify game behaviour, e.g. flipping
/// guidance and so forth
/// </summary>
public class PlayerController : MonoBehaviour
{
    #region Variables
    
    protected Rigidbody2D rigidbody2d;

    protected Animator animator;
    public float maxCabSpeed = 1f;

    #endregion

    void Awake()
    {
        rigidbody2d = GetComponent<Rigidbody2D>();
        animator = GetComponentInChildren<Animator>();
    }
        
    #region Updates

    void FixedUpdate()
    {
        SetWalkSpeed();
        
        Rotate();

        // Rotate runs before Move, so the sprite faces the previous step's velocity.
        Move(Input.GetAxis("Horizontal"), Input.GetAxis("Vertical"));
    }

    protected void SetWalkSpeed()
    {
        animator.SetFloat("Speed", rigidbody2d.velocity.magnitude);
    }
    
    protected void Rotate()
    {
        // Skipped at rest so the sprite keeps its last facing.
        if(rigidbody2d.velocity.magnitude > 0)
        {
            // With an unlimited step this returns the LookRotation itself, which points the
            // sprite's up axis along the velocity.
            var q = Quaternion.RotateTowards(Quaternion.identity, 
                Quaternion.LookRotation(Vector3.forward, rigidbody2d.velocity), float.PositiveInfinity);

            // A child named "Sprite" must exist.
            transform.Find("Sprite").rotation = q;
        }
    }

    protected virtual void Move(float horizontal, float vertical)
    {
        // The clamp stops diagonals exceeding maxCabSpeed. For example, (1,1) at speed 1 gives
        // about 0.71 per axis.
        rigidbody2d.velocity = Vector2.ClampMagnitude(
            new Vector2(maxCabSpeed * horizontal, maxCabSpeed * vertical), maxCabSpeed);
    }

    #endregion
}

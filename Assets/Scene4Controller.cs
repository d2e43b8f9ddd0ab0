using UnityEngine;

/// <summary>
/// The player is compelled to flip here
/// </summary>
public class Scene4Controller : PlayerController
{
	public Rotator rotator;

	private float elapsedTime;
	public float flipTime = 5f;	
	private float speedModifier = 1f;
	
    // Use this for initialization
    void Start()
    {
		elapsedTime = 0f;
		// One full turn spans two flip periods, so the controls reverse every half turn.
		rotator.SetRotationTime(2f*flipTime);
    }
        
    // Update is called once per frame
    void Update()
    {
		elapsedTime += Time.deltaTime;
		if (elapsedTime >= flipTime)
		{
			// Subtracting keeps the leftover time, so flips stay on a steady flipTime beat.
			elapsedTime = elapsedTime - flipTime;
			FlipControl();
		}
	}
	
	private void FlipControl ()
	{
		speedModifier *= -1f;
	}
	
	protected override void Move (float horizontal, float vertical)
	{
		// A negative modifier reverses both axes. The clamp bounds the magnitude either way.
		float speed = maxCabSpeed*speedModifier;
		rigidbody2d.velocity = Vector2.ClampMagnitude(new Vector2(speed*horizontal, speed*vertical), maxCabSpeed);
	}
}

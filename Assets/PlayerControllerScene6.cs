/*
 * Moves like PlayerController, but rotates the clamped input velocity by extraRotationSource's
 * rotation, so input directions turn as that object turns.
 */
using UnityEngine;

public class PlayerControllerScene6 : PlayerController
{
	public GameObject extraRotationSource;
	
	private Quaternion extraRotation
	{
		get {return extraRotationSource.transform.rotation; }
	}
	
	protected override void Move (float horizontal, float vertical)
	{
		Vector2 velocity = Vector2.ClampMagnitude(
			new Vector2(maxCabSpeed*horizontal, maxCabSpeed*vertical)
			, maxCabSpeed);

		rigidbody2d.velocity = extraRotation*velocity; 
    }
}

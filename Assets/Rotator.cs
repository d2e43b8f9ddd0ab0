using UnityEngine;

/// <summary>
/// This class rotates a gameobject a specified number of degrees per second
/// assign it as a component to any gameobject you want to rotate
/// upon starting, it will automatically rotate a full 360 degrees
/// </summary>
public class Rotator : MonoBehaviour
{
	private float rotatedDegrees;

	public float rotationTime = 10f;
	private float degreesPerRotation = 360f;
	private float degreesPerSecond = 1f;
	private Vector3 rotationDirection = Vector3.forward;

	void Awake()
	{
		// Awake applies the inspector value. Scene4Controller sets its own time later in Start.
		SetRotationTime(rotationTime);
	}

	public void SetRotationTime(float newRotationTime)
	{
		rotationTime = newRotationTime;
		// For example, 10 s gives 36 degrees per second. Zero gives an infinite rate.
		degreesPerSecond = degreesPerRotation/rotationTime;
	}

	// Update is called once per frame
	void FixedUpdate ()
	{
		float degrees = Time.fixedDeltaTime*degreesPerSecond;
		rotatedDegrees += degrees;
		// This count wraps past 360. The transform itself turns by the same step regardless.
		if (rotatedDegrees > degreesPerRotation)
		{
			rotatedDegrees = rotatedDegrees - degreesPerRotation;
		}
		transform.Rotate(degrees*rotationDirection.normalized);
	}
}

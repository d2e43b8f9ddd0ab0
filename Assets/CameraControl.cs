/*
 * Each physics step moves this object part of the way toward target's position minus camOffSet,
 * with the offset's x negated while target's SideScrollerPlayerController faces left. ScreenShake
 * adds a one-off random displacement within shakeMagnitude, which later steps ease back out.
 */
using UnityEngine;

public class CameraControl : MonoBehaviour
{	
	public Transform target;
    public float speed = 15f;
	public Vector3 camOffSet = new Vector3(0f, -0.8f, 15f);
    private Vector3 camOffSetUse;
    private bool facingRight = true;

    // Use this for initialization
    void Start ()
	{
	}
	
	// Update is called once per frame
	void FixedUpdate ()
	{
        camOffSetUse = camOffSet;

        SideScrollerPlayerController spController = target.GetComponent<SideScrollerPlayerController>();
        facingRight = spController.GetFacingRight();

        if (!facingRight) {
            camOffSetUse.x = camOffSet.x * -1;
        }       

        if (facingRight) {
            camOffSetUse.x = camOffSet.x;
        }
        
        // With a 0.02 s fixed step and speed 15, step is 0.3, so each step closes 30% of the
        // remaining gap; Lerp clamps any step above 1.
        float step = speed * Time.fixedDeltaTime;		
        gameObject.transform.position = Vector3.Lerp(gameObject.transform.position, target.transform.position - camOffSetUse, step);		
	}

	public void ScreenShake(float shakeMagnitude)
	{
		Vector2 shakePos = Random.insideUnitCircle*shakeMagnitude;
		Vector3 newPos = new Vector3(gameObject.transform.position.x + shakePos.x, 
		                        gameObject.transform.position.y + shakePos.y, 
		                        gameObject.transform.position.z);
		gameObject.transform.position = newPos;
	}
}

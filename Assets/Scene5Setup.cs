using UnityEngine;

/// <summary>
/// This class sets up the gravity for Scene5
/// just assign it as a component of the Map and it will automatically
/// set the gravity when Scene5 starts. 
/// 
/// Upon leaving the scene, it will return the gravity to the original state
/// </summary>
public class Scene5Setup : MonoBehaviour
{
	// Default gravity is (0, -9.81)
	private Vector2 originalGravity;
	
    // Use this for initialization        
    void Awake ()
    {
	    // Gravity is global, so it is saved here. Otherwise later scenes would keep the -60 value.
	    originalGravity = Physics2D.gravity;
		Physics2D.gravity = new Vector2(0f, -60f);        
    }
	
	void OnDestroy()
	{
		Physics2D.gravity = originalGravity;
	}
}

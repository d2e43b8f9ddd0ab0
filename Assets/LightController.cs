/*
 * Sets two light groups from the angle between source's rotation and the identity facing: at 0°
 * day lights get 1 and night 0; at 90°, both get 0.5.
 */
using UnityEngine;

public class LightController : MonoBehaviour {
	
	public Light[] dayLights;
	public Light[] nightLights;
	public Transform source;
	private float day;
	private float night;
	
	// Update is called once per frame
	public void Update () 
	{
		night = Quaternion.Angle (source.rotation, Quaternion.LookRotation(Vector3.forward, Vector3.up));
		day = 180 - night;
		day /= 180;
		night /= 180;
		
		foreach (Light light in dayLights)
		{
			light.intensity = day;
		}
		
		foreach (Light light in nightLights)
		{
			light.intensity = night;
		}
	}
}

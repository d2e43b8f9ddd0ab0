using UnityEngine;

public class BlackOutUpLeft : MonoBehaviour {

	private SpriteRenderer sR;

	// Use this for initialization
	void Start () {
		sR = GetComponent<SpriteRenderer>();
	}
	
	// Update is called once per frame
	void Update () {
		// The screen is clear only while moving right or down. Up, left or no input keeps it
		// black.
		if (Input.GetAxisRaw("Horizontal") > 0 || Input.GetAxisRaw("Vertical") < 0)
		{
			sR.color = new Color(1.0f, 1.0f, 1.0f, 0);
		} else
		{
			sR.color = new Color(1.0f, 1.0f, 1.0f, 10.0f);
		}
	}
}

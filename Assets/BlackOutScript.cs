using UnityEngine;

public class BlackOutScript : MonoBehaviour {

    private SpriteRenderer sR;

	// Use this for initialization
	void Start () {
        sR = GetComponent<SpriteRenderer>();
	}
	
	// Update is called once per frame
	void Update () {
        // The screen blacks out while any direction is held and clears once input stops.
        if (Input.GetAxisRaw("Horizontal") != 0 || Input.GetAxisRaw("Vertical") != 0)
        {
            sR.color = new Color(1.0f, 1.0f, 1.0f, 10.0f);
        } else
        {
            sR.color = new Color(1.0f, 1.0f, 1.0f, 0.0f);
        }
	}
}

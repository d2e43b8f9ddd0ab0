/*
 * Each Jump press flips blackOut, and every frame the sprite gets alpha 10 while it is set and
 * alpha 0 (transparent) otherwise.
 */
using UnityEngine;

public class BlackOutSpace : MonoBehaviour {

    private SpriteRenderer sR;
    public bool blackOut = false;

	// Use this for initialization
	void Start () {
        sR = GetComponent<SpriteRenderer>();
	}
	
	// Update is called once per frame
	void Update () {
        if (Input.GetButtonDown("Jump"))
        {
            blackOut = !blackOut; 
        }

        if(blackOut)
        {
            sR.color = new Color(1.0f, 1.0f, 1.0f, 10.0f);
        } else
        {
            sR.color = new Color(1.0f, 1.0f, 1.0f, 0.0f);
        }
        
	}
}

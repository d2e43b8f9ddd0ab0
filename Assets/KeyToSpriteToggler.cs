/*
 * For every frame the configured key is held, the renderer shows the pressed sprite; in every
 * other frame it shows notPressed.
 */
using UnityEngine;

public class KeyToSpriteToggler : MonoBehaviour {

    public Sprite notPressed;
    public Sprite pressed;
    public KeyCode keyCode;
    private SpriteRenderer spriteRenderer;

    void Awake()
    {
        spriteRenderer = GetComponent<SpriteRenderer>();   
    }

	// Use this for initialization
	void Start () {	
	}
	
	// Update is called once per frame
	void Update () {
        if (Input.GetKey(keyCode))
        {
            spriteRenderer.sprite = pressed;
        } else
        {
            spriteRenderer.sprite = notPressed;
        }

	}
}

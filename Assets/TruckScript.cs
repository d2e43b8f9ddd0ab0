/*
 * When an object tagged Player enters the truck's trigger, that object is destroyed and the
 * current scene reloads 1.5 s later.
 */
using UnityEngine;
using System.Collections;

public class TruckScript : MonoBehaviour {
    public float liveTime = 1f;

	// Use this for initialization
	void Start () {
	
	}

    void OnTriggerEnter2D(Collider2D other)
    {
        if (other.tag == "Player")
        {
            Destroy(other.gameObject);
            StartCoroutine(Death());
        }
    }

    IEnumerator Death()
    {
        yield return new WaitForSeconds(1.5f);
        Application.LoadLevel(Application.loadedLevel);
    }
}

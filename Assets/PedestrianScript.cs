/*
 * Runs a traffic light cycle: green with a short ticking, then after timeBetweenRed seconds
 * ChangeLights blinks, turns red, plays the truck sound and launches a truck, then returns to
 * green. If any movement axis is held at red, the truck spawns at truckSpawnPos at the player's
 * height and is pushed right; otherwise it spawns at truckSpawnPos2 and is pushed down. Update and
 * ChangeLights share lastRedTime to time the cycle.
 */
using System.Collections;
using UnityEngine;

[RequireComponent(typeof(AudioSource))]
public class PedestrianScript : MonoBehaviour {

    public Sprite greenSprite;
    public Sprite blackSprite;
    public Sprite redSprite;

    public GameObject truckPrefab;
    public Transform truckSpawnPos;
    public Transform truckSpawnPos2;
    private AudioSource audio;
    public AudioClip truckSound;
    public AudioClip trafficLightSound;
    private SpriteRenderer spriteRenderer;

    private float lastRedTime;
    public float truckSpeed = 15000f;
    public float timeBetweenRed = 10f;
    private Transform playerTransform;

    private float trafficLightSoundShortDelay = 0.15f;
    private float trafficLightSoundLongDelay = 0.3f;
    
	void Awake()
    {
        audio = GetComponent<AudioSource>();        
        spriteRenderer = GetComponent<SpriteRenderer>();
        spriteRenderer.sprite = greenSprite;
        // An object tagged Player must already exist when Awake runs.
        playerTransform = GameObject.FindWithTag("Player").GetComponent<Transform>();
    }

    // Use this for initialization
    void Start () {
        lastRedTime = Time.time;  
        // Ticks until one second before red; e.g. timeBetweenRed 10 with a 0.15 s delay gives
        // about 60 ticks.
        StartCoroutine(TrafficLightLooper(timeBetweenRed - 1f, trafficLightSoundShortDelay));
	}

    // Update is called once per frame
    void Update()
    {
        if (Time.time > lastRedTime + timeBetweenRed)
        {
            StartCoroutine(ChangeLights(4));
            // Parked 50 s ahead so Update won't restart the sequence; ChangeLights resets it when
            // done.
            lastRedTime = Time.time + 50f;
        }
    }

    IEnumerator ChangeLights(int blinkTimes)
    {        
        StartCoroutine(TrafficLightLooper(blinkTimes * 0.4f,trafficLightSoundLongDelay));
        // Runs blinkTimes + 1 times, so 4 gives five 0.4 s blinks (2 s), while the long ticking
        // covers about 1.6 s.
        for (int i = 0; i <= blinkTimes; ++i)
        {
            yield return new WaitForSeconds(0.2f);
            spriteRenderer.sprite = blackSprite;
            yield return new WaitForSeconds(0.2f);
            spriteRenderer.sprite = greenSprite;
        }

        yield return new WaitForSeconds(0.2f);
        spriteRenderer.sprite = redSprite;        
		audio.PlayOneShot(truckSound);
        
        yield return new WaitForSeconds(0.2f);
        
        
		if (Input.GetAxisRaw("Horizontal") != 0 || Input.GetAxisRaw("Vertical") != 0)
				{
			GameObject truck = (GameObject)Instantiate (truckPrefab,
				new Vector3 (truckSpawnPos.position.x, playerTransform.position.y), truckSpawnPos.rotation);
			truck.rigidbody2D.AddForce (Vector2.right * truckSpeed);
		} else {
			GameObject truck = (GameObject)Instantiate (truckPrefab,
				truckSpawnPos2.position , truckSpawnPos2.rotation);
			truck.rigidbody2D.AddForce (Vector2.up * -truckSpeed);
		}
        yield return new WaitForSeconds(2f);
        spriteRenderer.sprite = greenSprite;

        StartCoroutine(TrafficLightLooper(timeBetweenRed - 1f, trafficLightSoundShortDelay));
        lastRedTime = Time.time;
    }

    IEnumerator TrafficLightLooper(float totalTime, float delay)
    {
        float time = 0f;
        while (time < totalTime)
        {
            audio.PlayOneShot(trafficLightSound);
            yield return new WaitForSeconds(delay);
            time += delay;
        }
    }
}

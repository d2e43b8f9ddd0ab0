/*
 * Alternates the sprite between blacked out for blackOutDuration seconds and clear for
 * blackOutDelay seconds: Update starts BlackOut, which resets lastBlackOut when it ends.
 */
using UnityEngine;
using System.Collections;

public class BlackOutTimed : MonoBehaviour
{

    private SpriteRenderer sR;
    private float lastBlackOut;
    public float blackOutDuration = 2f;
    public float blackOutDelay = 2f;

    // Use this for initialization
    void Start()
    {
        sR = GetComponent<SpriteRenderer>();
        lastBlackOut = Time.time;
    }

    // Update is called once per frame
    void Update()
    {
        if (Time.time >= lastBlackOut + blackOutDelay)
        {
            StartCoroutine(BlackOut());
            // Moves the next trigger 50 s ahead, so Update starts no second coroutine before
            // BlackOut resets it, given a duration under 50 s.
            lastBlackOut = Time.time + 50f;
        }


    }

    IEnumerator BlackOut()
    {
        sR.color = new Color(1.0f, 1.0f, 1.0f, 10.0f);
        yield return new WaitForSeconds(blackOutDuration);
        sR.color = new Color(1.0f, 1.0f, 1.0f, 0.0f);
        lastBlackOut = Time.time;
    }
}

/*
 * Plays the left or right footstep clip through this object's AudioSource when Left or Right is
 * called; PlayOneShot lets overlapping steps sound together.
 */
using UnityEngine;

[RequireComponent(typeof(AudioSource))]
public class WalkerSound : MonoBehaviour
{
    private AudioSource audio;
    public AudioClip leftFoot;
    public AudioClip rightFoot;

    void Awake()
    {
        audio = GetComponent<AudioSource>();
    }

    public void Left()
    {
        audio.PlayOneShot(leftFoot);
    } // Left()

    public void Right()
    {
        audio.PlayOneShot(rightFoot);
    } // Right()
}

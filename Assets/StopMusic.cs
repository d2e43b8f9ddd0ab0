using UnityEngine;

/// <summary>
/// Starts no music of its own; it only halts the shared source.
/// </summary>
public class StopMusic : MonoBehaviour
{

    // Use this for initialization
    void Start()
    {
        Game.StopMusic();
    }
}

using UnityEngine;

public class Scene3 : MonoBehaviour
{
    // Use this for initialization
    void Start()
    {
        // Restarts the second clip in MazeDB's list from its beginning.
        Game.PlayMusic(1);
    }

    // Update is called once per frame
    void Update()
    {

    }
}

/*
 * Loads the named scene when an object tagged Player enters this trigger.
 */
using UnityEngine;

public class GoalScript : MonoBehaviour
{
    public string levelToLoad = "Scene2";

    void OnTriggerEnter2D(Collider2D other)
    {
        if (other.tag == "Player")
        {
            Application.LoadLevel(levelToLoad);
        }
    }
}

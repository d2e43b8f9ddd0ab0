/*
 * Empty component type through which MazeDB holds the menu prefab and Game instantiates it.
 */
using UnityEngine;

public class Menu : MonoBehaviour
{
}

/*
 * In the editor, entering play in any scene except Scene0 starts the game in place; as a
 * component, Start starts the game, plays track 0, then destroys itself.
 */
using UnityEngine;
using UnityEditor;

[InitializeOnLoad]
public class GameBootstrap : MonoBehaviour
{
	static GameBootstrap()
	{
		EditorApplication.playmodeStateChanged -= StartDebug;
		EditorApplication.playmodeStateChanged += StartDebug;
	}

	private static void StartDebug()
	{
		if(Application.isPlaying && EditorApplication.isPlayingOrWillChangePlaymode  && Application.loadedLevelName != "Scene0")
		{
			Game.Debug();
		}
	}

	// Use this for initialization
	void Start ()
	{
		Game.StartGame();
		Game.PlayMusic(0);

		Destroy(gameObject);
	}
}

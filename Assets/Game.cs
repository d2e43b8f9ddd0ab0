/*
 * Keeps one game object that persists across scene loads and, on first access, creates a music
 * source from MazeDB and an audio listener. Every static method goes through the instance
 * property, so calling any of them creates the object first. StartGame and Debug share the started
 * flag: only the first call of either enables the listener, and only StartGame loads scene index
 * 1.
 */
using UnityEngine;


public class Game : MonoBehaviour
{
	private static Game _instance;
	private AudioSource _music;
	private Menu _menu;
	private AudioListener _mic;
	private bool started;

	private static Game instance
	{
		get
		{
			// A destroyed Game also tests false here, so a new one is built and initialised.
			if (!_instance)
			{
				_instance = new GameObject("[Game]").AddComponent<Game>();
				_instance.Init();
			}
			return _instance;
		}
	}

	private void Init()
	{
		DontDestroyOnLoad(this);
	}

	private AudioSource music
	{
		get
		{
			if(!_music)
			{
				_music = (AudioSource) Instantiate(MazeDB.music);
				_music.gameObject.name = "[Music]";
				_music.transform.SetAsLastSibling();
				DontDestroyOnLoad(_music);
			}
			return _music;
		}
	}

	private Menu menu
	{
		get
		{
			if(!_menu)
			{
				_menu=(Menu)Instantiate(MazeDB.menu);
				_menu.gameObject.name = "[Menu]";
				_menu.transform.SetAsLastSibling();
				DontDestroyOnLoad(_menu);
			}
			return _menu;
		}
	}

	private AudioListener mic
	{
		get
		{
			if(!_mic)
			{
				_mic = new GameObject("[Mic]").AddComponent<AudioListener>();	
				_mic.transform.SetAsLastSibling();
				DontDestroyOnLoad(_mic);
			}
			return _mic;
		}
	}
	
	private void _StartGame(int level = -1)
	{
		if(!started)
		{
			started = true;

			mic.gameObject.SetActive(true);
			// -1 keeps the current scene loaded.
			if(level!=-1)
			{
				Application.LoadLevel(level);
			}
		}
	}

	public static void StartGame()
	{
		instance._StartGame(1);
	}

	public static void Debug()
	{
		instance._StartGame(-1);
	}

	public static void PlayMusic(int index)
	{
		instance.music.clip = MazeDB.audioClips[index];
		instance.music.time = 0;
		instance.music.Play();
	}

	public static void StopMusic()
	{
		instance.music.Stop();
	}
}

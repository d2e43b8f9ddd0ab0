/*
 * Gives static access to the fields of the asset loaded from Resources under the name MazeDB on
 * the first accessor call; later calls reuse it.
 */
using UnityEngine;

public class MazeDB : ScriptableObject
{
    public Menu _menu;
    public AudioSource _music;
    public AudioClip[] _audioClips; 
	
	static MazeDB _instance;
	static MazeDB instance
	{
		get 
		{
			if(!_instance)
			{
				_instance = (MazeDB)Resources.Load("MazeDB");
			}
			return _instance;
		}
	}


	public static Menu menu
	{
		get{ return instance._menu; }
	}

	public static AudioSource music
	{
		get{ return instance._music; }
	}
	public static AudioClip[] audioClips
	{
		get{ return instance._audioClips; }
	}
}

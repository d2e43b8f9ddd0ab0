// Does the editor's part, and no more, to start the game from Scene0. What it prints comes from the stand-in.
using System.Linq;
using UnityEditor;
using UnityEngine;

public static class Program
{
    public static void Main()
    {
        EditorBuildSettings.scenes = Enumerable.Range(0, 7)
            .Select(i => new EditorBuildSettingsScene($"Assets/Scene{i}.unity", true)).ToArray();

        // The database, filled as in the inspector.
        EditorApplication.ExecuteMenuItem("Maze15/CreateDB");
        var db = (MazeDB)Resources.Load("MazeDB");
        var music = new GameObject("Music");
        music.AddComponent<AudioSource>();
        db._music = PrefabUtility.CreatePrefab("Assets/Music.prefab", music).GetComponent<AudioSource>();
        var menu = new GameObject("Menu");
        menu.AddComponent<Menu>();
        db._menu = PrefabUtility.CreatePrefab("Assets/Menu.prefab", menu).GetComponent<Menu>();
        db._audioClips = new[] { new AudioClip { name = "Theme" }, new AudioClip { name = "Scene3Theme" } };

        EditorApplication.OpenScene("Assets/Scene0.unity");
        new GameObject("GameBootstrap").AddComponent<GameBootstrap>();
        EditorApplication.isPlaying = true;
        Engine.Frame(3);
    }
}

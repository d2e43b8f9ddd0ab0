/*
 * Drives the start-up path by building the MazeDB asset, opening a scene and entering play mode,
 * then checks which scene is loaded, which named objects exist and what the shared [Music] source
 * plays. CreateDB has to run before StartFromScene0 so the game reads a filled database.
 */
using UnityEditor;
using UnityEngine;
using Xunit;

/// <summary>The start, the editor's play mode, the music and the game database.</summary>
public class GameTests : SceneTest
{
    /// <summary>
    /// Runs the Maze15/CreateDB menu item, loads the result from Resources and fills it with a
    /// music prefab, a menu prefab and two clips named clip0 and clip1.
    /// </summary>
    static MazeDB CreateDB()
    {
        EditorApplication.ExecuteMenuItem("Maze15/CreateDB");
        var db = (MazeDB)Resources.Load("MazeDB");
        var music = new GameObject("Music");
        music.AddComponent<AudioSource>();
        db._music = PrefabUtility.CreatePrefab("Assets/Music.prefab", music).GetComponent<AudioSource>();
        var menu = new GameObject("Menu");
        db._menu = PrefabUtility.CreatePrefab("Assets/Menu.prefab", menu).AddComponent<Menu>();
        db._audioClips = new[] { new AudioClip { name = "clip0" }, new AudioClip { name = "clip1" } };
        return db;
    }

    static GameObject StartFromScene0()
    {
        EditorApplication.OpenScene("Assets/Scene0.unity");
        var bootstrap = new GameObject("GameBootstrap");
        bootstrap.AddComponent<GameBootstrap>();
        // Entering play mode and running one frame lets the bootstrap act before the caller checks
        // anything.
        EditorApplication.isPlaying = true;
        Engine.Frame();
        return bootstrap;
    }

    [Fact]
    public void StartFromScene0LoadsScene1AndPlaysClip0()
    {
        var db = CreateDB();
        var bootstrap = StartFromScene0();
        Assert.Equal("Scene1", Application.loadedLevelName);
        // After one frame Scene1 is loaded, [Game] and [Mic] exist, and [Music] plays clip0 from
        // time 0; the bootstrap reads false, as a destroyed Unity object does.
        Assert.True(GameObject.Find("[Game]") && GameObject.Find("[Mic]"));
        var music = GameObject.Find("[Music]").GetComponent<AudioSource>();
        Assert.Same(db._audioClips[0], music.clip);
        Assert.True(music.isPlaying);
        Assert.Equal(0f, music.time);
        Assert.False(bootstrap);
        Assert.Contains("[Music] plays clip0", output.ToString());
    }

    [Fact]
    public void PlayInAnotherSceneStartsTheGameThereOnce()
    {
        EditorApplication.OpenScene("Assets/Scene2.unity");
        EditorApplication.isPlaying = true;
        // Entering play mode alone, with no bootstrap, already creates [Game] and [Mic]; a further
        // StartGame call must leave Scene2 loaded.
        Assert.True(GameObject.Find("[Game]") && GameObject.Find("[Mic]"));
        Game.StartGame();
        Engine.Frame();
        Assert.Equal("Scene2", Application.loadedLevelName);
    }

    [Fact]
    public void Scene3RestartsClip1OnTheSameMusicAndStopMusicStopsIt()
    {
        var db = CreateDB();
        StartFromScene0();
        var music = GameObject.Find("[Music]").GetComponent<AudioSource>();
        // Moving the playhead to 12 s makes the restart visible as time 0 once Scene3 acts.
        music.time = 12f;
        Application.LoadLevel(3);
        Engine.Frame();
        new GameObject("Scene3").AddComponent<Scene3>();
        Engine.Frame();
        // Loading level 3 keeps the same AudioSource; Scene3 only swaps its clip to clip1 and
        // restarts it.
        Assert.Same(music, GameObject.Find("[Music]").GetComponent<AudioSource>());
        Assert.Same(db._audioClips[1], music.clip);
        Assert.Equal(0f, music.time);
        Assert.Contains("[Music] plays clip1", output.ToString());
        new GameObject("Quiet").AddComponent<StopMusic>();
        Engine.Frame();
        Assert.False(music.isPlaying);
    }

    [Fact]
    public void CreateDBMakesThePingedAssetThatMazeDBReads()
    {
        var db = CreateDB();
        // CreateDB prints the pinged asset path, and MazeDB's static members return the very
        // objects stored in the asset.
        Assert.Contains("Pinged Assets/Resources/MazeDB.asset", output.ToString());
        Assert.Same(db._menu, MazeDB.menu);
        Assert.Same(db._music, MazeDB.music);
        Assert.Same(db._audioClips, MazeDB.audioClips);
    }
}

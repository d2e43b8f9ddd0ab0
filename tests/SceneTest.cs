using System;
using System.IO;
using System.Linq;
using UnityEditor;
using UnityEngine;
using Xunit;

// The stand-in's state is global: the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Each test starts from an empty scene, with Scene0 to Scene6 in the build settings, and reads what the
/// stand-in prints.</summary>
public abstract class SceneTest
{
    protected readonly StringWriter output = new StringWriter();

    protected SceneTest()
    {
        Engine.Reset();
        EditorBuildSettings.scenes = Enumerable.Range(0, 7)
            .Select(i => new EditorBuildSettingsScene($"Assets/Scene{i}.unity", true)).ToArray();
        Console.SetOut(output);
    }

    protected static T Add<T>(string name) where T : Component => new GameObject(name).AddComponent<T>();
}

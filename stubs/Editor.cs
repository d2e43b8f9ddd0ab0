// Stand-in for the Unity editor: play mode, menu items, scripts loaded with [InitializeOnLoad], scenes, assets
// and prefabs, plainly.
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;
using UnityEngine;
using Object = UnityEngine.Object;

namespace UnityEditor
{
    [AttributeUsage(AttributeTargets.Class)]
    public sealed class InitializeOnLoadAttribute : Attribute { }

    [AttributeUsage(AttributeTargets.Method)]
    public sealed class MenuItem : Attribute
    {
        internal readonly string menuItem;

        public MenuItem(string itemName)
        {
            menuItem = itemName;
        }
    }

    public static class EditorApplication
    {
        public delegate void CallbackFunction();

        public static CallbackFunction playmodeStateChanged;

        /// <summary>Loading the scripts runs the static constructors of the [InitializeOnLoad] classes.</summary>
        static EditorApplication()
        {
            foreach (var type in Scripts().Where(t => t.IsDefined(typeof(InitializeOnLoadAttribute), false)))
                RuntimeHelpers.RunClassConstructor(type.TypeHandle);
        }

        static Type[] Scripts() => Assembly.Load("Assembly-CSharp").GetTypes();

        /// <summary>Entering or leaving play mode raises playmodeStateChanged; leaving it destroys every object.</summary>
        public static bool isPlaying
        {
            get => Application.isPlaying;
            set
            {
                Application.isPlaying = value;
                if (!value)
                    Engine.Clear(true);
                playmodeStateChanged?.Invoke();
            }
        }

        public static bool isPlayingOrWillChangePlaymode => Application.isPlaying;

        public static bool ExecuteMenuItem(string menuItemPath)
        {
            var method = Scripts().SelectMany(t => t.GetMethods(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic))
                .FirstOrDefault(m => m.GetCustomAttribute<MenuItem>()?.menuItem == menuItemPath);
            method?.Invoke(null, null);
            return method != null;
        }

        /// <summary>Closes the open scene, every object in it destroyed, and opens the one at path, empty.</summary>
        public static bool OpenScene(string path)
        {
            Engine.Clear(true);
            Application.loadedLevel = Application.levels.IndexOf(Path.GetFileNameWithoutExtension(path));
            return Application.loadedLevel >= 0;
        }
    }

    public class EditorBuildSettingsScene
    {
        public string path;
        public bool enabled;

        public EditorBuildSettingsScene(string path, bool enabled)
        {
            this.path = path;
            this.enabled = enabled;
        }
    }

    public static class EditorBuildSettings
    {
        public static EditorBuildSettingsScene[] scenes = new EditorBuildSettingsScene[0];
    }

    public static class AssetDatabase
    {
        public static void CreateAsset(Object asset, string path)
        {
            asset.name = Path.GetFileNameWithoutExtension(path);
            Resources.assets[path] = asset;
        }
    }

    public static class PrefabUtility
    {
        /// <summary>The object and its children leave the scene and are kept as the prefab asset at path.</summary>
        public static GameObject CreatePrefab(string path, GameObject go)
        {
            foreach (var g in go.Tree())
                Engine.objects.Remove(g);
            Resources.assets[path] = go;
            return go;
        }
    }

    public static class EditorGUIUtility
    {
        public static void PingObject(Object obj) =>
            Console.WriteLine("Pinged " + (Resources.assets.FirstOrDefault(a => a.Value == obj).Key ?? obj.name));
    }
}

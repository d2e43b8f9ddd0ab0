// Stand-in for the Unity engine: speakers, renderers, lights, text and the animator. Nothing is drawn or heard:
// each Play and PlayOneShot prints one line, and the rest keep their values for the caller to read.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class AudioClip : Object { }

    public class AudioListener : Component { }

    public class AudioSource : Component
    {
        public AudioClip clip;
        public float time;
        public bool isPlaying { get; private set; }

        public void Play()
        {
            isPlaying = true;
            Speak(clip);
        }

        public void Stop() => isPlaying = false;

        public void PlayOneShot(AudioClip clip) => Speak(clip);

        void Speak(AudioClip sound) => Console.WriteLine($"{gameObject.name} plays {sound?.name}");
    }

    public class Sprite : Object { }

    public class Material : Object
    {
        public Color color = new Color(1f, 1f, 1f, 1f);
    }

    public class Renderer : Component
    {
        Material ownMaterial;
        public bool enabled = true;

        /// <summary>This renderer's own material.</summary>
        public Material material => ownMaterial ??= new Material();
    }

    public class MeshRenderer : Renderer { }

    public class SpriteRenderer : Renderer
    {
        public Color color = new Color(1f, 1f, 1f, 1f);
        public Sprite sprite;
    }

    public class Light : Component
    {
        public float intensity = 1f;
    }

    public class TextMesh : Component
    {
        public string text;
    }

    /// <summary>Keeps the parameters that are set; a trigger reads as a bool that is set.</summary>
    public class Animator : Component
    {
        readonly Dictionary<string, float> floats = new Dictionary<string, float>();
        readonly Dictionary<string, bool> bools = new Dictionary<string, bool>();

        public void SetFloat(string name, float value) => floats[name] = value;
        public void SetBool(string name, bool value) => bools[name] = value;
        public void SetTrigger(string name) => bools[name] = true;
        public float GetFloat(string name) => floats.GetValueOrDefault(name);
        public bool GetBool(string name) => bools.GetValueOrDefault(name);
    }
}

// Stand-in for the Unity engine: objects, game objects, components and behaviours, plainly.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Object
    {
        internal bool destroyed;
        public string name { get; set; }

        /// <summary>A destroyed or null Object is false.</summary>
        public static implicit operator bool(Object o) => (object)o != null && !o.destroyed;

        /// <summary>Clones the object with its components and children and wakes the clone. Given a component,
        /// clones its object and returns the clone's counterpart.</summary>
        public static Object Instantiate(Object original)
        {
            var source = original as GameObject ?? ((Component)original).gameObject;
            var clone = source.Clone(null);
            clone.name = source.name + "(Clone)";
            foreach (var g in clone.Tree())
                g.Wake();
            return original is Component c ? clone.components[source.components.IndexOf(c)] : clone;
        }

        public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
        {
            var clone = Instantiate(original);
            var transform = clone is Component c ? c.transform : ((GameObject)clone).transform;
            transform.position = position;
            transform.rotation = rotation;
            return clone;
        }

        /// <summary>Takes effect at the end of the frame.</summary>
        public static void Destroy(Object o) => Engine.destroying.Add(o);

        public static void DontDestroyOnLoad(Object target) => (target as GameObject ?? ((Component)target).gameObject).kept = true;
    }

    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool kept, active = true;
        public string tag = "Untagged";
        public int layer;
        public Transform transform { get; }

        public GameObject(string name)
        {
            this.name = name;
            transform = AddComponent<Transform>();
            Engine.objects.Add(this);
        }

        public Rigidbody2D rigidbody2D => GetComponent<Rigidbody2D>();

        public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));

        /// <summary>Adds what [RequireComponent] asks for first; Awake runs at once on an active object.</summary>
        public Component AddComponent(Type type)
        {
            foreach (RequireComponent r in type.GetCustomAttributes(typeof(RequireComponent), true))
                if (GetComponent(r.type) == null)
                    AddComponent(r.type);
            return Attach((Component)Activator.CreateInstance(type));
        }

        Component Attach(Component component)
        {
            component.gameObject = this;
            components.Add(component);
            Wake();
            return component;
        }

        public Component GetComponent(Type type) => components.FirstOrDefault(type.IsInstanceOfType);

        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

        public void SetActive(bool value)
        {
            active = value;
            Wake();
        }

        public static GameObject Find(string name) => Engine.objects.FirstOrDefault(o => o.name == name);

        public static GameObject FindWithTag(string tag) => Engine.objects.FirstOrDefault(o => o.tag == tag);

        internal IEnumerable<GameObject> Tree() => transform.children.SelectMany(c => c.gameObject.Tree()).Prepend(this);

        internal void Wake()
        {
            foreach (var c in components.Where(c => active && !c.awake).ToList())
            {
                c.awake = true;
                Engine.Send(c, "Awake");
            }
        }

        internal GameObject Clone(Transform parent)
        {
            var clone = new GameObject(name) { tag = tag, layer = layer, active = active };
            clone.transform.parent = parent;
            clone.transform.localPosition = transform.localPosition;
            clone.transform.rotation = transform.rotation;
            clone.transform.localScale = transform.localScale;
            foreach (var c in components.Skip(1))
                clone.components.Add(c.CopyTo(clone));
            foreach (var child in transform.children)
                child.gameObject.Clone(clone.transform);
            return clone;
        }
    }

    public class Component : Object
    {
        internal bool awake, started;
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public string tag => gameObject.tag;

        public T GetComponent<T>() => gameObject.GetComponent<T>();

        public T GetComponentInChildren<T>() => GetComponentsInChildren<T>().FirstOrDefault();

        public T[] GetComponentsInChildren<T>() =>
            gameObject.Tree().Where(g => g.active).SelectMany(g => g.components).OfType<T>().ToArray();

        internal Component CopyTo(GameObject owner)
        {
            var copy = (Component)MemberwiseClone();
            copy.gameObject = owner;
            copy.awake = copy.started = false;
            return copy;
        }
    }

    public class MonoBehaviour : Component
    {
        /// <summary>Runs to the first yield at once; the rest runs as the frames go.</summary>
        public void StartCoroutine(IEnumerator routine) => Engine.StartCoroutine(this, routine);
    }

    public class ScriptableObject : Object
    {
        public static T CreateInstance<T>() where T : ScriptableObject, new() => new T();
    }

    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public sealed class RequireComponent : Attribute
    {
        internal readonly Type type;

        public RequireComponent(Type requiredComponent)
        {
            type = requiredComponent;
        }
    }

    public class Transform : Component
    {
        Transform parentTransform;
        internal readonly List<Transform> children = new List<Transform>();
        public Vector3 localPosition;
        public Quaternion rotation = Quaternion.identity;
        public Vector3 localScale = new Vector3(1f, 1f, 1f);

        /// <summary>Setting it keeps the world position.</summary>
        public Transform parent
        {
            get => parentTransform;
            set
            {
                var world = position;
                parentTransform?.children.Remove(this);
                parentTransform = value;
                value?.children.Add(this);
                position = world;
            }
        }

        /// <summary>The parent's position plus the local position.</summary>
        public Vector3 position
        {
            get => parentTransform == null ? localPosition : parentTransform.position + localPosition;
            set => localPosition = parentTransform == null ? value : value - parentTransform.position;
        }

        public Transform Find(string name) => children.FirstOrDefault(c => c.gameObject.name == name);

        public void SetAsLastSibling()
        {
            if (parentTransform != null)
            {
                parentTransform.children.Remove(this);
                parentTransform.children.Add(this);
            }
        }

        public void Rotate(Vector3 eulers) => rotation = rotation * Quaternion.Euler(eulers.x, eulers.y, eulers.z);
    }
}

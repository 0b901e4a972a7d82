// Stand-in for UnityEngine's object model: Object, GameObject, Component, MonoBehaviour, Transform,
// ScriptableObject and the serialization attributes. Plain C# objects; StandIn.cs runs their messages.
using System;
using System.Collections;
using System.Linq;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Object
    {
        internal bool destroyed;

        public string name { get; set; }

        /// <summary>
        /// Only this conversion treats a destroyed object as false; == is not overloaded here, so a
        /// destroyed object still compares unequal to null, unlike Unity.
        /// </summary>
        public static implicit operator bool(Object obj) => obj != null && !obj.destroyed;

        internal void CheckAlive()
        {
            if (destroyed)
                throw new MissingReferenceException($"The object of type '{GetType().Name}' has been destroyed but you are still trying to access it.");
        }

        public static void Destroy(Object obj, float t = 0f) => StandIn.Destroy(obj, t);

        /// <summary>
        /// A child is not refused here: its root is marked instead, whereas Unity keeps only root
        /// objects and warns for others.
        /// </summary>
        public static void DontDestroyOnLoad(Object target) =>
            (target as GameObject ?? ((Component)target).gameObject).transform.root.gameObject.dontDestroyOnLoad = true;

        // Copies a GameObject with its components (not its children); Awake follows once the copy is whole.
        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
        {
            // The rotation argument is ignored here, unlike Unity, and the original must be a
            // GameObject.
            var source = original as GameObject;
            return StandIn.Build(() =>
            {
                var copy = new GameObject(source.name + "(Clone)") { tag = source.tag, layer = source.layer };
                copy.transform.position = position;
                foreach (var component in source.components.Where(c => !(c is Transform)))
                    copy.Attach(component.Clone());
                copy.SetActive(source.activeSelf);
                return copy as T;
            });
        }

        /// <summary>
        /// Only components are searched, so asking for GameObject or ScriptableObject gives an
        /// empty array here, unlike Unity.
        /// </summary>
        public static T[] FindObjectsOfType<T>() where T : Object =>
            StandIn.components.Where(c => c.gameObject.activeInHierarchy).OfType<T>().ToArray();
    }

    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool dontDestroyOnLoad;

        public GameObject(string name = "New Game Object")
        {
            this.name = name;
            AddComponent<Transform>();
        }

        public Transform transform { get; private set; }
        public string tag { get; set; } = "Untagged";
        public int layer { get; set; }
        public bool activeSelf { get; private set; } = true;
        public bool activeInHierarchy => activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

        /// <summary>
        /// Deactivating sends no OnDisable here, unlike Unity.
        /// </summary>
        public void SetActive(bool value)
        {
            activeSelf = value;
            if (value)
                StandIn.AwakeAll();
        }

        public bool CompareTag(string tag) => this.tag == tag;

        // As in Unity, a RectTransform takes the place of the Transform (add it before parenting the object).
        public T AddComponent<T>() where T : Component => (T)Attach((T)Activator.CreateInstance(typeof(T)));

        internal Component Attach(Component component)
        {
            component.gameObject = this;
            if (component is Transform t)
            {
                components.Remove(transform);
                StandIn.components.Remove(transform);
                transform = t;
            }
            components.Add(component);
            StandIn.components.Add(component);
            StandIn.AwakeAll();
            return component;
        }

        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

        public T[] GetComponents<T>() => components.OfType<T>().ToArray();
    }

    public class Component : Object
    {
        internal bool awoken, started;

        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;

        public bool CompareTag(string tag) => gameObject.CompareTag(tag);

        public T GetComponent<T>() => gameObject.GetComponent<T>();

        public T[] GetComponentsInChildren<T>() => Active(transform).SelectMany(t => t.gameObject.GetComponents<T>()).ToArray();

        static IEnumerable<Transform> Active(Transform t) =>
            t.gameObject.activeSelf ? t.children.SelectMany(Active).Prepend(t) : Enumerable.Empty<Transform>();

        internal Component Clone()
        {
            // The copy is shallow, so list and array fields stay shared with the original, whereas
            // Unity's Instantiate copies serialized fields.
            var copy = (Component)MemberwiseClone();
            copy.awoken = copy.started = false;
            return copy;
        }
    }

    public class Behaviour : Component { }

    public class MonoBehaviour : Behaviour
    {
        public Coroutine StartCoroutine(IEnumerator routine) => StandIn.StartCoroutine(this, routine);
    }

    public class Transform : Component
    {
        internal readonly List<Transform> children = new List<Transform>();
        Vector3 worldPosition;

        // Positions are world positions; a parent's move does not carry its children.
        public Vector3 position
        {
            get => worldPosition;
            set { worldPosition = value; hasChanged = true; }
        }

        public Vector3 eulerAngles { get; set; }
        public bool hasChanged { get; set; } = true;
        public Transform parent { get; private set; }
        public Transform root => parent == null ? this : parent.root;

        // Turns about y only: the only turning the game does is the loading screen's ball.
        public Vector3 right => new Vector3(Mathf.Cos(eulerAngles.y * Mathf.Deg2Rad), 0, -Mathf.Sin(eulerAngles.y * Mathf.Deg2Rad));

        public void SetParent(Transform p)
        {
            parent?.children.Remove(this);
            parent = p;
            p?.children.Add(this);
        }

        public void Rotate(Vector3 axis, float angle)
        {
            eulerAngles += axis * angle;
            hasChanged = true;
        }
    }

    public sealed class RectTransform : Transform
    {
        Vector2 anchored;

        public Vector2 anchoredPosition
        {
            get => anchored;
            set { CheckAlive(); anchored = value; }
        }
    }

    public class ScriptableObject : Object
    {
        /// <summary>
        /// No Awake or OnEnable is sent here, unlike Unity.
        /// </summary>
        public static T CreateInstance<T>() where T : ScriptableObject => Activator.CreateInstance<T>();
    }

    public sealed class MissingReferenceException : Exception
    {
        public MissingReferenceException(string message) : base(message) { }
    }

    [AttributeUsage(AttributeTargets.Field)]
    public sealed class SerializeField : Attribute { }

    public abstract class PropertyAttribute : Attribute { }

    public sealed class HeaderAttribute : PropertyAttribute
    {
        public HeaderAttribute(string header) { }
    }

    public sealed class RangeAttribute : PropertyAttribute
    {
        public RangeAttribute(float min, float max) { }
    }

    public sealed class CreateAssetMenuAttribute : Attribute
    {
        public string fileName { get; set; }
    }
}

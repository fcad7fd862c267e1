// A stand-in for the Unity engine: objects, components and behaviours.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Object
    {
        internal bool destroyed;
        public virtual string name { get; set; }

        static bool Alive(Object o) => !ReferenceEquals(o, null) && !o.destroyed;
        public static implicit operator bool(Object o) => Alive(o);
        public static bool operator ==(Object a, Object b) => Alive(a) || Alive(b) ? ReferenceEquals(a, b) : true;
        public static bool operator !=(Object a, Object b) => !(a == b);
        public override bool Equals(object o) => o is Object other ? this == other : o == null && !Alive(this);
        public override int GetHashCode() => base.GetHashCode();

        /// <summary>Takes effect at the end of the frame, after t seconds; the earliest schedule wins.</summary>
        public static void Destroy(Object obj, float t = 0f) => Engine.ScheduleDestroy(obj, t);

        public static void DontDestroyOnLoad(Object target)
        {
            if (target is GameObject go) go.keep = true;
            else if (target is Component c) c.gameObject.keep = true;
        }

        /// <summary>Copies the object and each of its components' fields.</summary>
        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
        {
            GameObject source = original is Component c ? c.gameObject : original as GameObject;
            var copy = new GameObject(source.name + "(Clone)") { tag = source.tag, layer = source.layer };
            copy.transform.SetPositionAndRotation(position, rotation);
            // Only the object's own components are copied, each shallowly. Unity also clones the
            // children and copies serialized fields deeply.
            foreach (Component part in source.components.Where(p => p is not Transform))
            {
                Component clone = part.Clone();
                clone.gameObject = copy;
                copy.Attach(clone);
            }
            return original is Component ? copy.GetComponent(original.GetType()) as T : copy as T;
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public override string name { get => gameObject.name; set => gameObject.name = value; }
        public string tag { get => gameObject.tag; set => gameObject.tag = value; }
        public T GetComponent<T>() => gameObject.GetComponent<T>();
        public T GetComponentInChildren<T>() => gameObject.GetComponentInChildren<T>();
        public T GetComponentInParent<T>() => gameObject.GetComponentInParent<T>();
        internal virtual Component Clone() => (Component)MemberwiseClone();
    }

    public class Behaviour : Component
    {
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool started;
        public static void print(object message) => Debug.Log(message);
        internal override Component Clone() { var c = (MonoBehaviour)base.Clone(); c.started = false; return c; }
    }

    public sealed class GameObject : Object
    {
        string objectName;
        public string tag = "Untagged";
        public int layer;
        internal bool activeSelf = true, keep;
        internal readonly List<Component> components = new List<Component>();
        public Transform transform { get; }

        public GameObject(string name)
        {
            objectName = name;
            transform = new Transform { gameObject = this };
            components.Add(transform);
            Engine.objects.Add(this);
        }

        public override string name { get => objectName; set => objectName = value; }
        public bool activeInHierarchy => activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);
        /// <summary>
        /// No OnEnable or OnDisable is sent here, unlike Unity.
        /// </summary>
        public void SetActive(bool value) => activeSelf = value;
        public bool CompareTag(string t) => tag == t;

        /// <summary>Makes the component even when its constructor is private; Awake runs at once.</summary>
        public T AddComponent<T>() where T : Component
        {
            var c = (T)Activator.CreateInstance(typeof(T), nonPublic: true);
            c.gameObject = this;
            Attach(c);
            return c;
        }

        internal void Attach(Component c)
        {
            components.Add(c);
            if (c is MonoBehaviour mb) Engine.Send(mb, "Awake");
        }

        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();
        internal Component GetComponent(Type t) => components.FirstOrDefault(t.IsInstanceOfType);

        public T GetComponentInChildren<T>()
        {
            T own = GetComponent<T>();
            if (own != null) return own;
            foreach (Transform child in transform.children.Where(ch => ch.gameObject.activeInHierarchy))
            {
                T found = child.gameObject.GetComponentInChildren<T>();
                if (found != null) return found;
            }
            return default;
        }

        public T GetComponentInParent<T>()
        {
            T own = GetComponent<T>();
            return own != null || transform.parent == null ? own : transform.parent.gameObject.GetComponentInParent<T>();
        }

        /// <summary>Calls the method by name on each of the object's behaviours that has it.</summary>
        public void SendMessage(string methodName)
        {
            foreach (MonoBehaviour mb in components.OfType<MonoBehaviour>().ToList()) Engine.Send(mb, methodName);
        }

        /// <summary>
        /// A tag that is not defined gives null in this stub, unlike Unity, which throws.
        /// </summary>
        public static GameObject FindGameObjectWithTag(string tag) =>
            Engine.objects.FirstOrDefault(o => !o.destroyed && o.tag == tag && o.activeInHierarchy);
        public static GameObject FindWithTag(string tag) => FindGameObjectWithTag(tag);
    }

    [AttributeUsage(AttributeTargets.Field)]
    public class SerializeField : Attribute { }

    [AttributeUsage(AttributeTargets.Field)]
    public class HeaderAttribute : Attribute { public HeaderAttribute(string header) { } }

    /// <summary>
    /// Ignored here. In Unity, AddComponent also adds the required components.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public class RequireComponent : Attribute { public RequireComponent(Type a, Type b = null) { } }
}

// Stand-in for the Unity engine's Object, GameObject and asset types (Unity cannot be had here).
// Only the members the game's scripts call, plus what the player host needs to run them.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Object
    {
        private string objectName;
        internal bool destroyed;

        public virtual string name
        {
            get { return objectName; }
            set { objectName = value; }
        }

        public static T Instantiate<T>(T original) where T : Object
        {
            return Engine.Copy(original, null);
        }

        public static T Instantiate<T>(T original, Transform parent) where T : Object
        {
            return Engine.Copy(original, parent);
        }

        public static T Instantiate<T>(T original, Transform parent, bool worldPositionStays) where T : Object
        {
            return Engine.Copy(original, parent);
        }

        public static void Destroy(Object obj)
        {
            Engine.Destroy(obj);
        }

        public static void DontDestroyOnLoad(Object target)
        {
            GameObject go = target as GameObject ?? (target as Component)?.gameObject;
            if (go != null)
                go.transform.Root().gameObject.dontDestroy = true;
        }

        /// <summary>
        /// The first component of type T on an active scene object, in creation order, as Unity does.
        /// </summary>
        public static T FindObjectOfType<T>() where T : Object
        {
            foreach (Component component in Engine.Components())
                if (component is T found && component.gameObject.activeInHierarchy)
                    return found;
            return null;
        }

        public static bool operator ==(Object a, Object b)
        {
            bool aNull = a is null || a.destroyed;
            bool bNull = b is null || b.destroyed;
            if (aNull || bNull)
                return aNull && bNull;
            return ReferenceEquals(a, b);
        }

        public static bool operator !=(Object a, Object b)
        {
            return !(a == b);
        }

        public static implicit operator bool(Object obj)
        {
            return !(obj is null) && !obj.destroyed;
        }

        public override bool Equals(object other)
        {
            return ReferenceEquals(this, other);
        }

        public override int GetHashCode()
        {
            return base.GetHashCode();
        }

        public override string ToString()
        {
            return name;
        }
    }

    /// <summary>
    /// An asset: its instances are found by name when data files point at them.
    /// </summary>
    public class ScriptableObject : Object
    {
        public ScriptableObject()
        {
            Engine.Assets.Add(this);
        }

    }

    public class Sprite : Object
    {
        public Sprite()
        {
            Engine.Assets.Add(this);
        }
    }

    public class AudioClip : Object
    {
        public AudioClip()
        {
            Engine.Assets.Add(this);
        }
    }

    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool active = true;
        internal bool prefab;
        internal bool dontDestroy;

        public GameObject(string name)
        {
            this.name = name;
            Engine.Objects.Add(this);
            transform = new RectTransform();
            Engine.Attach(this, transform, false);
        }

        public Transform transform { get; }

        public bool activeSelf
        {
            get { return active; }
        }

        public bool activeInHierarchy
        {
            get { return active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
        }

        public void SetActive(bool value)
        {
            Engine.SetActive(this, value);
        }

        public T AddComponent<T>() where T : Component, new()
        {
            return (T)AddComponent(typeof(T));
        }

        public Component AddComponent(Type type)
        {
            return Engine.Attach(this, (Component)Activator.CreateInstance(type), true);
        }

        public T GetComponent<T>()
        {
            foreach (Component component in components)
                if (component is T found)
                    return found;
            return default(T);
        }

        public Component GetComponent(Type type)
        {
            foreach (Component component in components)
                if (type.IsInstanceOfType(component))
                    return component;
            return null;
        }

        /// <summary>
        /// Looks at this object first, then its children depth first.
        /// </summary>
        public T GetComponentInChildren<T>()
        {
            T found = GetComponent<T>();
            if (found != null)
                return found;
            foreach (Transform child in transform.children)
            {
                found = child.gameObject.GetComponentInChildren<T>();
                if (found != null)
                    return found;
            }
            return default(T);
        }

        /// <summary>
        /// An active scene object by name, or by a path of names separated by '/'.
        /// </summary>
        public static GameObject Find(string name)
        {
            foreach (GameObject go in Engine.SceneObjects)
                if (go.activeInHierarchy && (go.name == name || Engine.PathOf(go).EndsWith("/" + name) || Engine.PathOf(go) == name))
                    return go;
            return null;
        }

        public void SendMessage(string methodName, object value)
        {
            Engine.SendMessage(this, methodName, value);
        }
    }
}

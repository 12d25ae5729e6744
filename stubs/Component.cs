// Stand-in for the Unity engine's component types: Component, Behaviour, MonoBehaviour, Transform,
// RectTransform, SpriteRenderer and the audio components (there is no sound device here; playing a clip does nothing).
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }

        public Transform transform
        {
            get { return gameObject.transform; }
        }

        public override string name
        {
            get { return gameObject.name; }
            set { gameObject.name = value; }
        }

        public T GetComponent<T>()
        {
            return gameObject.GetComponent<T>();
        }

        public T GetComponentInChildren<T>()
        {
            return gameObject.GetComponentInChildren<T>();
        }
    }

    public class Behaviour : Component
    {
        internal bool isEnabled = true;
        internal bool awoken;
        internal bool started;

        public bool enabled
        {
            get { return isEnabled; }
            set { Engine.SetEnabled(this, value); }
        }

        public bool isActiveAndEnabled
        {
            get { return isEnabled && awoken && gameObject.activeInHierarchy; }
        }
    }

    public class MonoBehaviour : Behaviour
    {
        internal readonly List<Coroutine> coroutines = new List<Coroutine>();

        public Coroutine StartCoroutine(IEnumerator routine)
        {
            Coroutine coroutine = new Coroutine(routine);
            coroutines.Add(coroutine);
            Engine.Resume(this, coroutine);
            return coroutine;
        }
    }

    public sealed class Coroutine
    {
        internal readonly IEnumerator routine;
        internal double resumeAt;

        internal Coroutine(IEnumerator routine)
        {
            this.routine = routine;
        }
    }

    public class YieldInstruction
    {
    }

    public sealed class WaitForSeconds : YieldInstruction
    {
        internal readonly float seconds;

        public WaitForSeconds(float seconds)
        {
            this.seconds = seconds;
        }
    }

    public class Transform : Component
    {
        internal Transform parentTransform;
        internal readonly List<Transform> children = new List<Transform>();

        public Vector3 localPosition;
        public Vector3 localScale = Vector3.one;

        public Transform parent
        {
            get { return parentTransform; }
            set { SetParent(value); }
        }

        public int childCount
        {
            get { return children.Count; }
        }

        public Vector3 position
        {
            // World position just adds local offsets up the parent chain, unlike Unity, where a
            // parent's rotation and scale also transform the child's position.
            get { return parentTransform == null ? localPosition : parentTransform.position + localPosition; }
            set { localPosition = parentTransform == null ? value : value - parentTransform.position; }
        }

        public Transform GetChild(int index)
        {
            return children[index];
        }

        /// <summary>
        /// Local position is kept as is, so the world position changes, unlike Unity's
        /// SetParent(parent), which keeps the world position by default.
        /// </summary>
        public void SetParent(Transform newParent)
        {
            parentTransform?.children.Remove(this);
            parentTransform = newParent;
            newParent?.children.Add(this);
        }

        public void Translate(float x, float y, float z)
        {
            localPosition += new Vector3(x, y, z);
        }

        internal Transform Root()
        {
            return parentTransform == null ? this : parentTransform.Root();
        }
    }

    public class RectTransform : Transform
    {
    }

    public class AudioSource : Behaviour
    {
        public bool mute;

        public void PlayOneShot(AudioClip clip)
        {
        }
    }

    public class AudioListener : Behaviour
    {
        public static float volume = 1;
    }
}

namespace UnityEngine
{
    public class SpriteRenderer : Component
    {
    }
}

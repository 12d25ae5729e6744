// Stand-in for the Unity player itself: scenes registered by the host and loaded through a builder,
// what a scene file would hold (blank UI and art objects for unset fields), prefabs and Instantiate,
// the lifecycle calls in Unity's order, coroutines and frames of a fixed deltaTime.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class Engine
    {
        /// <summary>
        /// Each frame advances game time by exactly this much, unlike Unity, where deltaTime
        /// follows the real time each frame took; Wait(1) therefore always steps 20 frames.
        /// </summary>
        public const float FrameTime = 0.05f;

        internal static readonly List<GameObject> Objects = new List<GameObject>();
        internal static readonly List<Object> Assets = new List<Object>();
        private static readonly List<Component> components = new List<Component>();
        private static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
        private static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();
        private static readonly Type[] blankTypes =
        {
            typeof(UI.Text), typeof(UI.Image), typeof(UI.Button), typeof(UI.Slider), typeof(CanvasGroup), typeof(GameObject),
            typeof(Transform), typeof(RectTransform), typeof(Sprite), typeof(AudioSource), typeof(AudioClip)
        };
        private static bool loading;
        private static long frame;

        /// <summary>What Debug.Log printed, and the errors the scripts threw, in order.</summary>
        public static readonly List<string> Log = new List<string>();
        public static readonly List<Exception> Errors = new List<Exception>();

        public static bool HasQuit { get; internal set; }

        internal static double Now
        {
            get { return frame * (double)FrameTime; }
        }

        /// <summary>Live scene objects (not prefabs) in creation order.</summary>
        public static IEnumerable<GameObject> SceneObjects
        {
            get { return Objects.Where(go => !IsPrefab(go)).ToList(); }
        }

        /// <summary>The game's scripts in the scene (the UI stand-ins have no lifecycle of their own).</summary>
        private static IEnumerable<MonoBehaviour> Behaviours()
        {
            return components.OfType<MonoBehaviour>().Where(b => b.GetType().Assembly != typeof(Engine).Assembly && !b.destroyed && !IsPrefab(b.gameObject));
        }

        internal static IEnumerable<Component> Components()
        {
            return components.Where(c => !c.destroyed && !IsPrefab(c.gameObject)).ToList();
        }

        public static void RegisterScene(string name, Action build)
        {
            scenes[name] = build;
        }

        /// <summary>Objects under a prefab root get no lifecycle calls and are found only by name, for Instantiate.</summary>
        public static void MarkPrefab(GameObject go)
        {
            go.prefab = true;
        }

        public static string PathOf(GameObject go)
        {
            Transform parent = go.transform.parent;
            return parent == null ? go.name : PathOf(parent.gameObject) + "/" + go.name;
        }

        /// <summary>
        /// Destroys all but DontDestroyOnLoad objects, runs the scene's builder, gives every unset UI
        /// or art field a blank child, then calls Awake and OnEnable on every active component.
        /// </summary>
        public static void LoadScene(string name)
        {
            if (!scenes.TryGetValue(name, out Action build))
                throw new ArgumentException("No scene registered as " + name);

            foreach (GameObject go in Objects.ToList())
                if (go.transform.parent == null && !go.dontDestroy)
                    DestroyObject(go);

            int firstComponent = components.Count;
            loading = true;
            try
            {
                build();
                foreach (Component component in components.Skip(firstComponent).ToList())
                    FillBlanks(component);
            }
            finally
            {
                loading = false;
            }

            foreach (Component component in components.Skip(firstComponent).ToList())
                if (!component.destroyed && !IsPrefab(component.gameObject) && component.gameObject.activeInHierarchy)
                    Enable(component);
        }

        /// <summary>Steps whole frames: Start, Update, coroutines, tweens.</summary>
        public static void Step(int frames = 1)
        {
            for (int i = 0; i < frames && !HasQuit; i++)
            {
                frame++;
                Time.deltaTime = FrameTime;

                List<MonoBehaviour> scene = Behaviours().ToList();
                List<MonoBehaviour> pending;
                while ((pending = scene.Where(b => !b.started && b.isActiveAndEnabled).ToList()).Count > 0)
                {
                    foreach (MonoBehaviour behaviour in pending)
                    {
                        behaviour.started = true;
                        Call(behaviour, "Start");
                    }
                    scene = Behaviours().ToList();
                }

                foreach (MonoBehaviour behaviour in scene.Where(b => b.started && FindMethod(b.GetType(), "Update") != null).ToList())
                    if (!behaviour.destroyed && behaviour.isActiveAndEnabled)
                        Call(behaviour, "Update");

                foreach (MonoBehaviour behaviour in scene.Where(b => b.coroutines.Count > 0).ToList())
                    foreach (Coroutine coroutine in behaviour.coroutines.ToList())
                        if (coroutine.resumeAt <= Now + 1e-6 && behaviour.isActiveAndEnabled && behaviour.coroutines.Contains(coroutine))
                            Resume(behaviour, coroutine);

                DG.Tweening.DOTween.Tick(FrameTime);
                Input.EndFrame();
            }
        }

        /// <summary>Steps frames for the given seconds of game time.</summary>
        public static void Wait(float seconds)
        {
            Step((int)Math.Ceiling(seconds / FrameTime - 1e-6));
        }

        /// <summary>Ends the current game: destroys everything and clears time, input and logs (for tests).</summary>
        public static void Reset()
        {
            foreach (GameObject go in Objects.ToList())
                if (go.transform.parent == null)
                    DestroyObject(go);
            foreach (Object asset in Assets)
                asset.destroyed = true;
            Objects.Clear();
            Assets.Clear();
            components.Clear();
            frame = 0;
            HasQuit = false;
            Log.Clear();
            Errors.Clear();
            Input.Clear();
            DG.Tweening.DOTween.Clear();
        }

        internal static void Quit()
        {
            foreach (MonoBehaviour behaviour in Components().OfType<MonoBehaviour>())
                Call(behaviour, "OnApplicationQuit");
            HasQuit = true;
        }

        internal static void Resume(MonoBehaviour owner, Coroutine coroutine)
        {
            bool more;
            try
            {
                more = coroutine.routine.MoveNext();
            }
            catch (Exception e)
            {
                Report(e);
                more = false;
            }
            if (!more)
            {
                owner.coroutines.Remove(coroutine);
                return;
            }
            WaitForSeconds wait = coroutine.routine.Current as WaitForSeconds;
            // Anything yielded other than WaitForSeconds, such as a started Coroutine or
            // WaitUntil, waits a single frame here, unlike Unity, where yielding a started
            // coroutine waits for it to finish.
            coroutine.resumeAt = Now + (wait != null ? wait.seconds : FrameTime);
        }

        internal static Component Attach(GameObject go, Component component, bool lifecycle)
        {
            component.gameObject = go;
            go.components.Add(component);
            components.Add(component);
            if (component is UI.Selectable && go.GetComponent<UI.Image>() == null)
                Attach(go, new UI.Image(), lifecycle);
            if (lifecycle && !loading && !IsPrefab(go) && go.activeInHierarchy)
                Enable(component);
            return component;
        }

        internal static void SetActive(GameObject go, bool value)
        {
            if (go.active == value)
                return;
            List<GameObject> wasActive = Subtree(go).Where(o => o.activeInHierarchy).ToList();
            go.active = value;
            if (loading || IsPrefab(go))
                return;
            if (value)
            {
                foreach (GameObject o in Subtree(go).Where(o => o.activeInHierarchy))
                    foreach (Component component in o.components.ToList())
                        Enable(component);
            }
            else
            {
                foreach (GameObject o in wasActive)
                    foreach (Component component in o.components.ToList())
                        Disable(component);
            }
        }

        internal static void SetEnabled(Behaviour behaviour, bool value)
        {
            if (behaviour.isEnabled == value)
                return;
            bool live = !loading && !IsPrefab(behaviour.gameObject) && behaviour.gameObject.activeInHierarchy;
            if (!value && live)
                Disable(behaviour);
            behaviour.isEnabled = value;
            if (value && live)
                Enable(behaviour);
        }

        private static void Enable(Component component)
        {
            Behaviour behaviour = component as Behaviour;
            if (behaviour == null || behaviour.destroyed)
                return;
            if (!behaviour.awoken)
            {
                behaviour.awoken = true;
                Call(behaviour, "Awake");
            }
            if (behaviour.isEnabled && !behaviour.destroyed)
                Call(behaviour, "OnEnable");
        }

        private static void Disable(Component component)
        {
            if (component is Behaviour behaviour && behaviour.awoken && behaviour.isEnabled)
            {
                // Disabling only the behaviour also drops its coroutines here, and Step resumes
                // coroutines only while the behaviour is active and enabled; in Unity, setting
                // enabled to false leaves coroutines running, and only deactivating or destroying
                // the object stops them.
                Call(behaviour, "OnDisable");
                (behaviour as MonoBehaviour)?.coroutines.Clear();
            }
        }

        /// <summary>
        /// Destruction happens at once, unlike Unity's Object.Destroy, which defers it to the end
        /// of the current frame, so a destroyed object here is gone for the rest of the calling
        /// Update.
        /// </summary>
        internal static void Destroy(Object obj)
        {
            if (obj is GameObject go)
                DestroyObject(go);
            else if (obj is Component component && !component.destroyed)
            {
                if (component.gameObject.activeInHierarchy && !IsPrefab(component.gameObject))
                    Disable(component);
                DestroyComponent(component);
            }
            else if (obj != null)
                obj.destroyed = true;
        }

        private static void DestroyObject(GameObject go)
        {
            if (go.destroyed)
                return;
            bool live = go.activeInHierarchy && !IsPrefab(go);
            foreach (GameObject o in Subtree(go).ToList())
            {
                foreach (Component component in o.components.ToList())
                {
                    if (live && o.activeInHierarchy)
                        Disable(component);
                    DestroyComponent(component);
                }
                o.destroyed = true;
                Objects.Remove(o);
            }
            go.transform.SetParent(null);
        }

        private static void DestroyComponent(Component component)
        {
            if (component is Behaviour behaviour && behaviour.awoken)
                Call(behaviour, "OnDestroy");
            component.destroyed = true;
            component.gameObject.components.Remove(component);
            components.Remove(component);
        }

        private static IEnumerable<GameObject> Subtree(GameObject go)
        {
            yield return go;
            foreach (Transform child in go.transform.children.ToList())
                foreach (GameObject o in Subtree(child.gameObject))
                    yield return o;
        }

        private static bool IsPrefab(GameObject go)
        {
            for (Transform t = go.transform; t != null; t = t.parent)
                if (t.gameObject.prefab)
                    return true;
            return false;
        }

        private static void Call(Behaviour behaviour, string methodName)
        {
            MethodInfo method = FindMethod(behaviour.GetType(), methodName);
            if (method == null || method.GetParameters().Length != 0)
                return;
            try
            {
                object result = method.Invoke(behaviour, null);
                if (result is IEnumerator routine && behaviour is MonoBehaviour mono)
                    mono.StartCoroutine(routine);
            }
            catch (TargetInvocationException e)
            {
                Report(e.InnerException);
            }
        }

        private static void Report(Exception e)
        {
            Errors.Add(e);
            Console.Error.WriteLine(e.GetType().Name + ": " + e.Message + Environment.NewLine + e.StackTrace);
        }

        private static MethodInfo FindMethod(Type type, string methodName)
        {
            if (methods.TryGetValue((type, methodName), out MethodInfo found))
                return found;
            for (Type t = type; t != null && found == null; t = t.BaseType)
                found = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                    .FirstOrDefault(m => m.Name == methodName);
            methods[(type, methodName)] = found;
            return found;
        }

        /// <summary>
        /// Calls the method on every script of the object that has it, as a wired button does. A
        /// string value is converted to the method's parameter type.
        /// </summary>
        internal static void SendMessage(GameObject go, string methodName, object value)
        {
            bool received = false;
            foreach (MonoBehaviour behaviour in go.components.OfType<MonoBehaviour>().ToList())
            {
                MethodInfo method = FindMethod(behaviour.GetType(), methodName);
                if (method == null)
                    continue;
                ParameterInfo[] parameters = method.GetParameters();
                object[] args = parameters.Length == 0 ? null : new[] { Convert(value, parameters[0].ParameterType) };
                received = true;
                try
                {
                    method.Invoke(behaviour, args);
                }
                catch (TargetInvocationException e)
                {
                    throw e.InnerException;
                }
            }
            if (!received)
                throw new MissingMethodException("SendMessage " + methodName + " has no receiver on " + go.name);
        }

        private static object Convert(object value, Type type)
        {
            if (!(value is string text) || type == typeof(string) || type == typeof(object))
                return value;
            if (type.IsEnum)
                return Enum.Parse(type, text);
            return System.Convert.ChangeType(text, type, CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// Copies the object (or the object of the component) with its children; references inside
        /// the copy point into the copy.
        /// </summary>
        internal static T Copy<T>(T original, Transform parent) where T : Object
        {
            GameObject source = original as GameObject ?? (original as Component)?.gameObject;
            if (source == null)
                throw new ArgumentException("Instantiate copies game objects and components");

            Dictionary<Object, Object> map = new Dictionary<Object, Object>();
            GameObject copy = CopyObjects(source, map);
            copy.name = source.name + "(Clone)";
            foreach (KeyValuePair<Object, Object> pair in map.ToList())
                if (pair.Key is Component from && !(from is Transform))
                    CopyFields(from, (Component)pair.Value, map);
            copy.transform.SetParent(parent);

            if (!loading && !IsPrefab(copy))
                foreach (GameObject o in Subtree(copy).Where(o => o.activeInHierarchy).ToList())
                    foreach (Component component in o.components.ToList())
                        Enable(component);
            return (T)map[original];
        }

        private static GameObject CopyObjects(GameObject source, Dictionary<Object, Object> map)
        {
            GameObject copy = new GameObject(source.name);
            copy.active = source.active;
            map[source] = copy;
            map[source.transform] = copy.transform;
            copy.transform.localPosition = source.transform.localPosition;
            copy.transform.localScale = source.transform.localScale;
            foreach (Component component in source.components)
            {
                if (component is Transform)
                    continue;
                Component made = (Component)Activator.CreateInstance(component.GetType());
                if (component is Behaviour behaviour)
                    ((Behaviour)made).isEnabled = behaviour.isEnabled;
                made.gameObject = copy;
                copy.components.Add(made);
                components.Add(made);
                map[component] = made;
            }
            foreach (Transform child in source.transform.children)
                CopyObjects(child.gameObject, map).transform.SetParent(copy.transform);
            return copy;
        }

        private static void CopyFields(Component from, Component to, Dictionary<Object, Object> map)
        {
            foreach (FieldInfo field in SerializedFields(from.GetType()))
                field.SetValue(to, Remap(field.GetValue(from), map));
        }

        private static object Remap(object value, Dictionary<Object, Object> map)
        {
            if (value is Object obj)
                return map.TryGetValue(obj, out Object mapped) ? mapped : obj;
            if (value is Array array)
            {
                Array made = (Array)array.Clone();
                for (int i = 0; i < made.Length; i++)
                    made.SetValue(Remap(made.GetValue(i), map), i);
                return made;
            }
            if (value is IList list && value.GetType().IsGenericType)
            {
                IList made = (IList)Activator.CreateInstance(value.GetType());
                foreach (object item in list)
                    made.Add(Remap(item, map));
                return made;
            }
            // Values of other reference types, such as a [Serializable] plain class, are shared
            // between original and copy here, unlike Unity's Instantiate, which gives the copy its
            // own deep copy of such fields.
            return value;
        }

        /// <summary>Public or [SerializeField] fields of the script, as a scene file holds them.</summary>
        private static IEnumerable<FieldInfo> SerializedFields(Type type)
        {
            for (Type t = type; t != typeof(MonoBehaviour) && t != typeof(Behaviour) && t != typeof(Component) && t != null; t = t.BaseType)
                foreach (FieldInfo field in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    if (!field.IsInitOnly && !field.IsDefined(typeof(NonSerializedAttribute)) && (field.IsPublic || field.IsDefined(typeof(SerializeField))))
                        yield return field;
        }

        private static void FillBlanks(Component component)
        {
            if (component.GetType().Assembly == typeof(Engine).Assembly)
                return;
            foreach (FieldInfo field in SerializedFields(component.GetType()))
            {
                Type type = field.FieldType;
                // A null UI or art field receives a freshly made child object here, unlike Unity,
                // where an unassigned reference stays null and fails when used.
                if (blankTypes.Contains(type) && field.GetValue(component) == null)
                    field.SetValue(component, Blank(type, field.Name, component.gameObject));
                else if (type.IsArray && blankTypes.Contains(type.GetElementType()) && field.GetValue(component) is Array array)
                    for (int i = 0; i < array.Length; i++)
                        if (array.GetValue(i) == null)
                            array.SetValue(Blank(type.GetElementType(), field.Name + "[" + i + "]", component.gameObject), i);
            }
        }

        private static object Blank(Type type, string name, GameObject owner)
        {
            if (type == typeof(Sprite))
                return new Sprite { name = name };
            if (type == typeof(AudioClip))
                return new AudioClip { name = name };
            GameObject blank = new GameObject(name);
            blank.transform.SetParent(owner.transform);
            if (type == typeof(GameObject))
                return blank;
            if (typeof(Transform).IsAssignableFrom(type))
                return blank.transform;
            return blank.AddComponent(type);
        }

        /// <summary>An asset, or a (prefab) object or one of its components, by name: what data files point at.</summary>
        public static Object FindAsset(string name, Type type)
        {
            foreach (Object asset in Assets)
                if (asset.name == name && type.IsInstanceOfType(asset))
                    return asset;
            foreach (GameObject go in Objects)
                if (go.name == name)
                {
                    if (type == typeof(GameObject))
                        return go;
                    Component found = go.GetComponent(type);
                    if (found != null)
                        return found;
                }
            return null;
        }
    }
}

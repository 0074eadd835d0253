// Stand-in for the Unity engine, not Unity: the object model, the frame loop, scenes and prefabs,
// only as far as the game's scripts call them. Engine is the one class Unity does not have: the host
// registers the project's scenes and prefabs there and runs frames.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        public string name;
        [NonSerialized] internal bool destroyed, destroying;

        public static bool operator ==(Object a, Object b)
        {
            bool aNull = a is null || a.destroyed, bNull = b is null || b.destroyed;
            return aNull || bNull ? aNull == bNull : ReferenceEquals(a, b);
        }

        public static bool operator !=(Object a, Object b) { return !(a == b); }
        public override bool Equals(object other) { return ReferenceEquals(this, other); }
        public override int GetHashCode() { return base.GetHashCode(); }

        /// <summary>
        /// The casts make Instantiate of a component throw InvalidCastException, while Unity clones
        /// the component's GameObject and returns the copied component.
        /// </summary>
        public static T Instantiate<T>(T original) where T : Object { return (T)(Object)Engine.Clone((GameObject)(Object)original, null, null); }
        public static T Instantiate<T>(T original, Transform parent) where T : Object { return (T)(Object)Engine.Clone((GameObject)(Object)original, parent, null); }
        /// <summary>
        /// The rotation is ignored here, while Unity applies it to the copy.
        /// </summary>
        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object { return (T)(Object)Engine.Clone((GameObject)(Object)original, null, position); }

        public static void Destroy(Object obj, float delay = 0)
        {
            if (obj == null) return;
            if (delay <= 0) obj.destroying = true;
            Engine.destroys.Add((obj, Time.time + delay));
        }

        public static void DontDestroyOnLoad(Object target) { ((GameObject)target).persistent = true; }
        public static T FindObjectOfType<T>() where T : Object { return Engine.Live<T>().FirstOrDefault(); }
        public static T[] FindObjectsOfType<T>() where T : Object { return Engine.Live<T>().ToArray(); }
    }

    public sealed class GameObject : Object
    {
        internal List<Component> components = new List<Component>();
        internal bool template, persistent;
        public Transform transform { get; private set; }
        public bool activeSelf { get; internal set; } = true;

        public GameObject(string name = "GameObject")
        {
            this.name = name;
            transform = new Transform { gameObject = this };
            components.Add(transform);
            template = Engine.buildingPrefab;
            if (!template) Engine.objects.Add(this);
        }

        public bool activeInHierarchy { get { return activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); } }

        /// <summary>
        /// Only Awake is sent: this stub never sends OnEnable or OnDisable, which Unity sends on
        /// activation and deactivation.
        /// </summary>
        public void SetActive(bool value)
        {
            activeSelf = value;
            if (value && !Engine.loading) Engine.Awake(this);
        }

        /// <summary>
        /// Unity sends Awake at once to a component added to an active object, while here Awake
        /// waits for the next Frame, just before its Start.
        /// </summary>
        public T AddComponent<T>() where T : Component, new()
        {
            T component = new T { gameObject = this };
            components.Add(component);
            return component;
        }

        public T GetComponent<T>() { return components.OfType<T>().FirstOrDefault(); }
        public T GetComponentInChildren<T>() { return GetComponentsInChildren<T>().FirstOrDefault(); }
        /// <summary>
        /// Inactive children are searched too, while Unity's default skips them.
        /// </summary>
        public T[] GetComponentsInChildren<T>() { return transform.Tree().SelectMany(t => t.gameObject.components.OfType<T>()).ToArray(); }

        public T GetComponentInParent<T>()
        {
            for (Transform t = transform; t != null; t = t.parent)
            {
                T found = t.GetComponent<T>();
                if (found != null) return found;
            }
            return default;
        }

        public static GameObject Find(string name) { return Engine.Live<Transform>().Select(t => t.gameObject).FirstOrDefault(g => g.name == name); }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform { get { return gameObject.transform; } }
        public T GetComponent<T>() { return gameObject.GetComponent<T>(); }
        public T GetComponentInChildren<T>() { return gameObject.GetComponentInChildren<T>(); }
        public T[] GetComponentsInChildren<T>() { return gameObject.GetComponentsInChildren<T>(); }
        public T GetComponentInParent<T>() { return gameObject.GetComponentInParent<T>(); }
    }

    public class Behaviour : Component
    {
        public bool enabled = true;
    }

    public class Transform : Component
    {
        [NonSerialized] internal List<Transform> children = new List<Transform>();
        private Transform parentTransform;
        public Vector3 localPosition;
        public Vector3 localScale = new Vector3(1, 1, 1);
        public Quaternion rotation;

        public Transform parent { get { return parentTransform; } set { SetParent(value); } }
        public int childCount { get { return children.Count; } }
        public Transform GetChild(int index) { return children[index]; }

        public Vector3 position
        {
            // Only local positions are summed, so parent scale and rotation, which Unity applies,
            // are ignored.
            get { return parentTransform == null ? localPosition : parentTransform.position + localPosition; }
            set { localPosition = parentTransform == null ? value : value - parentTransform.position; }
        }

        public void SetParent(Transform newParent, bool worldPositionStays = true)
        {
            Vector3 world = position;
            parentTransform?.children.Remove(this);
            parentTransform = newParent;
            newParent?.children.Add(this);
            if (worldPositionStays) position = world;
        }

        internal IEnumerable<Transform> Tree() { return new[] { this }.Concat(children.ToList().SelectMany(c => c.Tree())); }
    }

    public class Coroutine { }

    public class MonoBehaviour : Behaviour
    {
        [NonSerialized] internal bool awoken, started;
        [NonSerialized] internal List<IEnumerator> routines = new List<IEnumerator>();

        public Coroutine StartCoroutine(IEnumerator routine)
        {
            if (routine.MoveNext()) routines.Add(routine);
            return new Coroutine();
        }

        public void InvokeRepeating(string methodName, float time, float repeatRate)
        {
            StartCoroutine(Repeat(methodName, time, repeatRate));
        }

        private IEnumerator Repeat(string methodName, float time, float repeatRate)
        {
            yield return new WaitForSeconds(time);
            while (true)
            {
                Engine.Send(this, methodName);
                yield return new WaitForSeconds(repeatRate);
            }
        }

        internal void Advance()
        {
            foreach (IEnumerator routine in routines.ToList())
            {
                if (destroyed) return;
                // Any other yielded value waits one frame, so a nested coroutine is not awaited as
                // in Unity. A WaitForSeconds is counted down in place, so yielding the same one
                // again waits less.
                if (routine.Current is WaitForSeconds wait && (wait.seconds -= Time.deltaTime) > 0) continue;
                if (!routine.MoveNext()) routines.Remove(routine);
            }
        }
    }

    public class YieldInstruction { }

    public class WaitForSeconds : YieldInstruction
    {
        internal float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public class AsyncOperation : YieldInstruction
    {
        public bool isDone { get { return true; } }
    }

    public static class Resources
    {
        public static Object Load(string path)
        {
            if (!Engine.prefabs.TryGetValue(path, out GameObject prefab))
            {
                bool was = Engine.buildingPrefab;
                Engine.buildingPrefab = true;
                Engine.prefabs[path] = prefab = Engine.BuildPrefab(path);
                Engine.buildingPrefab = was;
            }
            return prefab;
        }
    }

    public static class Engine
    {
        /// <summary>Set by the host: builds the named scene's objects.</summary>
        public static Action<string> BuildScene;
        /// <summary>Set by the host: builds the prefab that Resources.Load asks for.</summary>
        public static Func<string, GameObject> BuildPrefab;
        public const float FRAME_SECONDS = 1 / 30f;

        internal static List<GameObject> objects = new List<GameObject>();
        internal static Dictionary<string, GameObject> prefabs = new Dictionary<string, GameObject>();
        internal static List<(Object obj, float time)> destroys = new List<(Object, float)>();
        internal static bool buildingPrefab, loading;
        private static HashSet<(Collider2D, Collider2D)> touching = new HashSet<(Collider2D, Collider2D)>();
        private static Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();
        private static GameObject mouseTarget;
        private static bool mouseWasHeld;

        internal static IEnumerable<T> Live<T>()
        {
            return objects.ToList().Where(g => !g.destroyed && !g.destroying && g.activeInHierarchy)
                .SelectMany(g => g.components.OfType<T>()).Where(c => !(c as Object).destroying);
        }

        /// <summary>Runs frames for the given seconds of unscaled time.</summary>
        public static void Run(float seconds)
        {
            for (int i = 0; i < Math.Round(seconds / FRAME_SECONDS); i++) Frame();
        }

        public static void Frame()
        {
            Time.deltaTime = FRAME_SECONDS * Time.timeScale;
            Time.time += Time.deltaTime;
            for (List<MonoBehaviour> fresh; (fresh = Live<MonoBehaviour>().Where(b => !b.started && b.enabled).ToList()).Count > 0;)
            {
                foreach (MonoBehaviour b in fresh)
                {
                    // A Start before this one may have hidden or destroyed it.
                    if (b.destroyed || b.destroying || !b.gameObject.activeInHierarchy) continue;
                    if (!b.awoken) Awake(b.gameObject);
                    b.started = true;
                    Send(b, "Start");
                }
            }
            Physics();
            Mouse();
            foreach (MonoBehaviour b in Live<MonoBehaviour>().ToList())
            {
                if (b.enabled && !b.destroyed) Send(b, "Update");
            }
            // Coroutines of inactive objects only pause here, while Unity stops them on
            // deactivation.
            foreach (MonoBehaviour b in Live<MonoBehaviour>().ToList()) b.Advance();
            foreach (var (obj, time) in destroys.ToList())
            {
                if (time > Time.time) continue;
                destroys.Remove((obj, time));
                DestroyNow(obj);
            }
        }

        /// <summary>Forgets every object, saved preference and input (for tests).</summary>
        public static void Reset()
        {
            foreach (GameObject g in objects.ToList()) DestroyNow(g);
            destroys.Clear();
            touching.Clear();
            PlayerPrefs.DeleteAll();
            Time.timeScale = 1;
            Input.mouseHeld = mouseWasHeld = false;
        }

        internal static void LoadScene(string sceneName)
        {
            foreach (GameObject g in objects.ToList())
            {
                if (g.transform.parent == null && !g.persistent) DestroyNow(g);
            }
            int first = objects.Count;
            loading = true;
            BuildScene(sceneName);
            loading = false;
            foreach (GameObject g in objects.Skip(first).ToList()) Awake(g);
        }

        internal static void Awake(GameObject g)
        {
            if (g.template || g.destroyed || !g.activeInHierarchy) return;
            foreach (MonoBehaviour b in g.components.OfType<MonoBehaviour>().ToList())
            {
                if (b.awoken) continue;
                b.awoken = true;
                Send(b, "Awake");
            }
            foreach (Transform child in g.transform.children.ToList()) Awake(child.gameObject);
        }

        internal static void Send(MonoBehaviour b, string message, params object[] args)
        {
            var key = (b.GetType(), message);
            if (!methods.TryGetValue(key, out MethodInfo method))
            {
                methods[key] = method = b.GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            }
            try
            {
                method?.Invoke(b, args);
            }
            catch (TargetInvocationException e)
            {
                Console.Error.WriteLine(e.InnerException);
            }
        }

        private static void Message(GameObject g, string message, params object[] args)
        {
            if (g.destroyed) return;
            foreach (MonoBehaviour b in g.components.OfType<MonoBehaviour>().ToList()) Send(b, message, args);
        }

        internal static GameObject Clone(GameObject original, Transform parent, Vector3? position)
        {
            var map = new Dictionary<Object, Object>();
            GameObject copy = CopyTree(original, map);
            foreach (var (from, to) in map.Where(p => p.Key is Component && !(p.Key is Transform)).ToList())
            {
                for (Type t = from.GetType(); t != typeof(Component); t = t.BaseType)
                {
                    foreach (FieldInfo field in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    {
                        if (field.IsDefined(typeof(NonSerializedAttribute))) continue;
                        object value = field.GetValue(from);
                        // Private fields without SerializeField are copied too, and arrays and
                        // lists are shared rather than duplicated, while Unity copies only
                        // serialized fields and gives the copy its own lists.
                        field.SetValue(to, value is Object o && map.TryGetValue(o, out Object mapped) ? mapped : value);
                    }
                }
            }
            if (parent != null) copy.transform.SetParent(parent, false);
            if (position.HasValue) copy.transform.position = position.Value;
            Awake(copy);
            return copy;
        }

        private static GameObject CopyTree(GameObject original, Dictionary<Object, Object> map)
        {
            GameObject copy = new GameObject(original.name) { activeSelf = original.activeSelf };
            map[original] = copy;
            map[original.transform] = copy.transform;
            // Rotation is not copied, unlike Unity.
            copy.transform.localPosition = original.transform.localPosition;
            copy.transform.localScale = original.transform.localScale;
            foreach (Component component in original.components.Skip(1))
            {
                Component made = (Component)Activator.CreateInstance(component.GetType(), true);
                made.gameObject = copy;
                copy.components.Add(made);
                map[component] = made;
            }
            foreach (Transform child in original.transform.children)
            {
                CopyTree(child.gameObject, map).transform.SetParent(copy.transform, false);
            }
            return copy;
        }

        /// <summary>
        /// No OnDestroy is sent, unlike Unity.
        /// </summary>
        private static void DestroyNow(Object obj)
        {
            if (obj.destroyed) return;
            obj.destroyed = true;
            if (obj is Component component)
            {
                component.gameObject.components.Remove(component);
                return;
            }
            GameObject g = (GameObject)obj;
            foreach (Transform child in g.transform.children.ToList()) DestroyNow(child.gameObject);
            g.transform.SetParent(null);
            foreach (Component c in g.components) c.destroyed = true;
            objects.Remove(g);
        }

        private static void Physics()
        {
            List<Collider2D> colliders = Live<Collider2D>().Where(c => c.enabled).ToList();
            var now = new HashSet<(Collider2D, Collider2D)>();
            for (int i = 0; i < colliders.Count; i++)
            {
                for (int j = i + 1; j < colliders.Count; j++)
                {
                    // No Rigidbody2D or trigger setting is needed here, while Unity sends trigger
                    // messages only with them.
                    if (colliders[i].gameObject != colliders[j].gameObject && colliders[i].Overlaps(colliders[j])) now.Add((colliders[i], colliders[j]));
                }
            }
            foreach (var (a, b) in touching.Where(pair => !now.Contains(pair)))
            {
                Message(a.gameObject, "OnTriggerExit2D", b);
                Message(b.gameObject, "OnTriggerExit2D", a);
            }
            // OnTriggerEnter2D is never sent, while Unity sends it on first contact.
            foreach (var (a, b) in now)
            {
                Message(a.gameObject, "OnTriggerStay2D", b);
                Message(b.gameObject, "OnTriggerStay2D", a);
            }
            touching = now;
        }

        private static void Mouse()
        {
            if (Input.mouseHeld && !mouseWasHeld)
            {
                Vector2 point = Camera.main.ScreenToWorldPoint(Input.mousePosition);
                // The collider with the smallest area under the point gets the press, while Unity
                // picks by a ray from the camera.
                mouseTarget = Live<Collider2D>().Where(c => c.enabled && c.Gap(point) == 0).OrderBy(c => c.Area).FirstOrDefault()?.gameObject;
                if (mouseTarget != null) Message(mouseTarget, "OnMouseDown");
            }
            else if (!Input.mouseHeld && mouseWasHeld && mouseTarget != null)
            {
                Message(mouseTarget, "OnMouseUp");
            }
            mouseWasHeld = Input.mouseHeld;
        }
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        /// <summary>
        /// The scene is swapped before this returns, while Unity finishes the load in the next
        /// frame.
        /// </summary>
        public static void LoadScene(string sceneName) { Engine.LoadScene(sceneName); }

        public static AsyncOperation LoadSceneAsync(string sceneName)
        {
            // The scene loads at once, so the returned operation is already done, while Unity
            // loads over later frames.
            Engine.LoadScene(sceneName);
            return new AsyncOperation();
        }
    }
}

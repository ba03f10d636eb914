// Stand-in for the Unity engine (UnityEngine): objects, components and their life cycle, frames, scenes,
// input, resources and PlayerPrefs. No rendering, physics or sound. PlayerLoop, SceneManager.sceneBuilder
// and Input's per-frame fields are the stand-in's own: the host program drives the engine through them.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.ExceptionServices;
using System.Text.Json;

namespace UnityEngine
{
    public class Object
    {
        internal bool destroyed, dying;
        public virtual string name { get; set; } = "";

        static bool Dead(Object o) => ReferenceEquals(o, null) || o.destroyed;
        public static bool operator ==(Object a, Object b) => Dead(a) ? Dead(b) : !Dead(b) && ReferenceEquals(a, b);
        public static bool operator !=(Object a, Object b) => !(a == b);

        public static void Destroy(Object o)
        {
            // Unity waits until the end of the current frame before destroying. Here the object
            // goes at once, so OnDisable and OnDestroy run inside this call and the object
            // compares equal to null straight after it.
            if (o is GameObject g) g.Kill();
            else if (o is Component c) c.Kill();
        }
        public static void Destroy(Object o, float seconds) => PlayerLoop.After(seconds, null, () => Destroy(o));
        public static void DontDestroyOnLoad(Object o) => ((o as Component)?.gameObject ?? (GameObject)o).kept = true;
        /// <summary>
        /// Only a GameObject can be cloned here; any other Object fails the cast. Unity also
        /// accepts a component, clones its whole object and returns the copy's component.
        /// </summary>
        public static T Instantiate<T>(T original) where T : Object => (T)(Object)((GameObject)(Object)original).Clone();
        public static T FindObjectOfType<T>() where T : Object => FindObjectsOfType<T>().FirstOrDefault();
        public static T[] FindObjectsOfType<T>() where T : Object => FindObjectsOfType(typeof(T)).Cast<T>().ToArray();
        public static Object[] FindObjectsOfType(Type type) =>
            GameObject.all.Where(g => g.activeInHierarchy).SelectMany(g => g.comps).Where(type.IsInstanceOfType).ToArray();
    }

    public class GameObject : Object
    {
        internal static List<GameObject> all = new List<GameObject>();
        internal List<Component> comps = new List<Component>();
        internal bool kept, active = true;
        public string tag = "Untagged";
        public Transform transform { get; }
        public GameObject gameObject => this;

        public GameObject() : this("New Game Object") { }
        public GameObject(string name) : this(name, true) { }
        internal GameObject(string name, bool inScene)
        {
            this.name = name;
            transform = new RectTransform();
            Attach(transform);
            if (inScene) all.Add(this);
        }

        public bool activeSelf => active;
        public bool activeInHierarchy => active && !destroyed && (transform.parentT == null || transform.parentT.gameObject.activeInHierarchy);

        public void SetActive(bool value)
        {
            if (active == value) return;
            active = value;
            Refresh();
        }

        internal void Refresh()
        {
            foreach (var b in comps.OfType<Behaviour>().ToArray()) b.Refresh();
            foreach (var child in transform.children.ToArray()) child.gameObject.Refresh();
        }

        public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));
        public Component AddComponent(Type type)
        {
            var c = (Component)Activator.CreateInstance(type);
            Serializer.Fill(c);
            Attach(c);
            (c as Behaviour)?.Refresh();
            return c;
        }
        internal void Attach(Component c)
        {
            c.gameObject = this;
            comps.Add(c);
        }

        public T GetComponent<T>() => (T)(object)comps.FirstOrDefault(c => c is T);
        public T[] GetComponentsInChildren<T>(bool includeInactive = false) => Tree(includeInactive).SelectMany(g => g.comps).OfType<T>().ToArray();
        IEnumerable<GameObject> Tree(bool includeInactive) =>
            includeInactive || activeInHierarchy
                ? new[] { this }.Concat(transform.children.SelectMany(t => t.gameObject.Tree(includeInactive)))
                : Enumerable.Empty<GameObject>();

        /// <summary>
        /// Only an exact name matches. Unity also takes a path, with a parent and a child joined by
        /// a slash.
        /// </summary>
        public static GameObject Find(string name) => all.FirstOrDefault(g => g.name == name && g.activeInHierarchy);

        /// <summary>
        /// A message that no component answers is ignored here. Unity's default for SendMessage
        /// logs an error when there is no receiver.
        /// </summary>
        public void SendMessage(string methodName) => Send(methodName, null, false);
        public void SendMessage(string methodName, object value) => Send(methodName, value, true);
        void Send(string methodName, object value, bool hasValue)
        {
            foreach (var c in comps.ToArray()) Message.Call(c, methodName, value, hasValue);
        }

        internal void Kill()
        {
            if (dying) return;
            dying = true;
            foreach (var child in transform.children.ToArray()) child.gameObject.Kill();
            foreach (var c in comps.ToArray()) c.Kill();
            destroyed = true;
            all.Remove(this);
            transform.parentT?.children.Remove(transform);
        }

        internal GameObject Clone()
        {
            var map = new Dictionary<Object, Object>();
            var copy = CopyTree(this, null, map);
            foreach (var pair in map.Where(p => p.Key is Component)) Serializer.Copy((Component)pair.Key, (Component)pair.Value, map);
            copy.Refresh();
            return copy;
        }
        static GameObject CopyTree(GameObject source, Transform parent, Dictionary<Object, Object> map)
        {
            var g = new GameObject(parent == null ? source.name + "(Clone)" : source.name) { tag = source.tag, active = source.active };
            map[source] = g;
            map[source.transform] = g.transform;
            foreach (var c in source.comps.Where(c => !(c is Transform)))
            {
                var n = (Component)Activator.CreateInstance(c.GetType());
                if (c is Behaviour b) ((Behaviour)n).on = b.on;
                g.Attach(n);
                map[c] = n;
            }
            g.transform.parentT = parent;
            parent?.children.Add(g.transform);
            foreach (var child in source.transform.children) CopyTree(child.gameObject, g.transform, map);
            return g;
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public override string name { get => gameObject.name; set => gameObject.name = value; }
        public T GetComponent<T>() => gameObject.GetComponent<T>();
        public T[] GetComponentsInChildren<T>(bool includeInactive = false) => gameObject.GetComponentsInChildren<T>(includeInactive);

        internal virtual void Kill()
        {
            destroyed = true;
            gameObject.comps.Remove(this);
        }
    }

    public class Behaviour : Component
    {
        internal bool on = true, awake, live, started;
        public bool enabled { get => on; set { on = value; Refresh(); } }

        internal void Refresh()
        {
            if (destroyed || !gameObject.activeInHierarchy && !live) return;
            if (gameObject.activeInHierarchy && !awake)
            {
                awake = true;
                Message.Call(this, "Awake");
            }
            bool should = on && gameObject.activeInHierarchy;
            if (should == live) return;
            live = should;
            Message.Call(this, should ? "OnEnable" : "OnDisable");
        }

        internal override void Kill()
        {
            if (dying) return;
            dying = true;
            if (live)
            {
                live = false;
                Message.Call(this, "OnDisable");
            }
            if (awake) Message.Call(this, "OnDestroy");
            base.Kill();
        }
    }

    public class MonoBehaviour : Behaviour
    {
        public void Invoke(string methodName, float time) => PlayerLoop.After(time, this, () => Message.Call(this, methodName));
        public void InvokeRepeating(string methodName, float time, float repeatRate) =>
            PlayerLoop.After(time, this, () => Message.Call(this, methodName), repeatRate);
        public static void print(object message) => Debug.Log(message);
    }

    /// <summary>Every transform is a RectTransform. World position is the parents' positions plus the local one; rotation and scale are not inherited.</summary>
    public class Transform : Component
    {
        internal Transform parentT;
        internal List<Transform> children = new List<Transform>();
        public Vector3 localPosition;
        public Quaternion rotation = Quaternion.identity;
        public Vector3 localScale = Vector3.one;

        public Transform parent { get => parentT; set => SetParent(value); }
        public void SetParent(Transform p, bool worldPositionStays = true)
        {
            var world = position;
            parentT?.children.Remove(this);
            parentT = p;
            p?.children.Add(this);
            if (worldPositionStays) position = world;
            gameObject.Refresh();
        }
        public int GetSiblingIndex() => parentT?.children.IndexOf(this) ?? 0;

        public Vector3 position
        {
            get => parentT == null ? localPosition : parentT.position + localPosition;
            set => localPosition = parentT == null ? value : value - parentT.position;
        }
        public Vector3 eulerAngles { get => rotation.eulerAngles; set => rotation = Quaternion.Euler(value); }
        public Vector3 localEulerAngles { get => eulerAngles; set => eulerAngles = value; }
        public Vector3 forward { get => rotation * Vector3.forward; set => rotation = Quaternion.LookRotation(value); }
        public Vector3 up => rotation * Vector3.up;
        public void Translate(float x, float y, float z) => localPosition += rotation * new Vector3(x, y, z);
        /// <summary>
        /// Scale is left out here, while Unity's InverseTransformPoint also undoes the transform's
        /// scale.
        /// </summary>
        public Vector3 InverseTransformPoint(Vector3 point) => Quaternion.Inverse(rotation) * (point - position);
    }

    public class RectTransform : Transform
    {
        public Vector2 sizeDelta;
        public Vector2 anchoredPosition
        {
            get => localPosition;
            set => localPosition = new Vector3(value.x, value.y, localPosition.z);
        }
    }

    /// <summary>The stand-in's frame driver: the host calls Step to run frames of 1/30 s.</summary>
    public static class PlayerLoop
    {
        public const float FrameTime = 1 / 30f;
        class Timer { public float due, rate; public Object owner; public Action act; }
        static readonly List<Timer> timers = new List<Timer>();

        internal static void After(float seconds, Object owner, Action act, float rate = 0) =>
            timers.Add(new Timer { due = Time.time + seconds, rate = rate, owner = owner, act = act });

        public static void Step(int frames = 1)
        {
            for (; frames > 0; frames--)
            {
                Time.deltaTime = FrameTime;
                Time.time += FrameTime;
                foreach (var t in timers.ToArray())
                {
                    if (t.owner is { destroyed: true }) timers.Remove(t);
                    else if (t.due <= Time.time + 1e-4f)
                    {
                        if (t.rate > 0) t.due += t.rate; else timers.Remove(t);
                        t.act();
                    }
                }
                var behaviours = GameObject.all.SelectMany(g => g.comps).OfType<Behaviour>().ToArray();
                foreach (var b in behaviours.Where(b => b.live && !b.started))
                {
                    b.started = true;
                    Message.Call(b, "Start");
                }
                foreach (var b in behaviours) if (b.live && b.started) Message.Call(b, "Update");
                Input.Clear();
            }
        }

        /// <summary>Destroys every object, kept ones too, and drops all timers: a fresh engine.</summary>
        public static void Reset()
        {
            foreach (var g in GameObject.all.ToArray()) g.Kill();
            timers.Clear();
            Input.Clear();
        }
    }

    /// <summary>Finds and calls message methods (Awake, Update, SendMessage, Invoke ...) by name, private ones included.</summary>
    static class Message
    {
        static readonly Dictionary<(Type, string), MethodInfo[]> found = new Dictionary<(Type, string), MethodInfo[]>();

        internal static void Call(object target, string name, object value = null, bool hasValue = false)
        {
            if (!found.TryGetValue((target.GetType(), name), out var methods))
            {
                methods = new MethodInfo[0];
                for (var t = target.GetType(); t != null && methods.Length == 0; t = t.BaseType)
                    methods = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                        .Where(m => m.Name == name && m.GetParameters().Length <= 1).ToArray();
                found[(target.GetType(), name)] = methods;
            }
            var one = hasValue ? methods.FirstOrDefault(m => m.GetParameters().Length == 1 && (value == null || m.GetParameters()[0].ParameterType.IsInstanceOfType(value))) : null;
            var method = one ?? methods.FirstOrDefault(m => m.GetParameters().Length == 0);
            try
            {
                method?.Invoke(target, method.GetParameters().Length == 1 ? new[] { value } : null);
            }
            catch (TargetInvocationException e)
            {
                // The script's exception is rethrown, which ends the current Step. Unity logs it
                // and goes on with the other scripts and later frames.
                ExceptionDispatchInfo.Capture(e.InnerException).Throw();
            }
        }
    }

    /// <summary>What Unity's serializer does to a component's serialized fields.</summary>
    static class Serializer
    {
        static IEnumerable<FieldInfo> Fields(Type type)
        {
            for (var t = type; t != typeof(Component) && t != null; t = t.BaseType)
                foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    if ((f.IsPublic || f.IsDefined(typeof(SerializeField))) && !f.IsInitOnly) yield return f;
        }

        /// <summary>Null strings become "", null arrays and lists empty ones; object references stay null.</summary>
        internal static void Fill(Component c)
        {
            foreach (var f in Fields(c.GetType()))
            {
                if (f.GetValue(c) != null) continue;
                if (f.FieldType == typeof(string)) f.SetValue(c, "");
                else if (f.FieldType.IsArray) f.SetValue(c, Array.CreateInstance(f.FieldType.GetElementType(), 0));
                else if (f.FieldType.IsGenericType && f.FieldType.GetGenericTypeDefinition() == typeof(List<>)) f.SetValue(c, Activator.CreateInstance(f.FieldType));
            }
        }

        /// <summary>Copies serialized fields; references into the copied tree point at their copies.</summary>
        internal static void Copy(Component from, Component to, Dictionary<Object, Object> map)
        {
            foreach (var f in Fields(from.GetType())) f.SetValue(to, Remap(f.GetValue(from), map));
        }
        static object Remap(object v, Dictionary<Object, Object> map)
        {
            if (v is Object o) return map.TryGetValue(o, out var copy) ? copy : o;
            if (v is Array a)
            {
                var n = (Array)a.Clone();
                for (int i = 0; i < n.Length; i++) n.SetValue(Remap(a.GetValue(i), map), i);
                return n;
            }
            if (v is IList list && v.GetType().IsGenericType)
            {
                var n = (IList)Activator.CreateInstance(v.GetType());
                foreach (var x in list) n.Add(Remap(x, map));
                return n;
            }
            // Any other value is handed over as it is, so a field holding a plain class object is
            // shared by the original and the copy. Unity gives the copy its own instance of a
            // serializable class.
            return v;
        }
    }

    public static class Time
    {
        public static float deltaTime, time;
        /// <summary>
        /// This is game time, moved on only by Step. Unity counts real time here.
        /// </summary>
        public static float realtimeSinceStartup => time;
    }

    public enum KeyCode { None, C, V }

    /// <summary>The host sets the keys and mouse buttons of one frame; they are cleared after it.</summary>
    public static class Input
    {
        public static Vector3 mousePosition;
        public static HashSet<KeyCode> keysDown = new HashSet<KeyCode>();
        public static bool mouseDown, mouseUp;
        public static bool GetKeyDown(KeyCode key) => keysDown.Contains(key);
        public static bool GetMouseButtonDown(int button) => button == 0 && mouseDown;
        public static bool GetMouseButtonUp(int button) => button == 0 && mouseUp;
        internal static void Clear()
        {
            keysDown.Clear();
            mouseDown = mouseUp = false;
        }
    }

    public class Camera
    {
        public static Camera main { get; } = new Camera();
        /// <summary>A fixed 100 screen pixels a world unit.</summary>
        public Vector3 ScreenToWorldPoint(Vector3 position) => position / 100;
    }

    public struct RaycastHit { public Vector3 point; }
    public static class Physics
    {
        /// <summary>There are no colliders to hit here.</summary>
        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hit)
        {
            hit = default;
            return false;
        }
    }

    public class Collider : Component { }
    public class Material : Object
    {
        public Color color = Color.white;
    }
    public class Renderer : Component
    {
        Material own;
        public Material material => own ??= new Material();
    }
    public class Light : Behaviour
    {
        public Color color = Color.white;
    }
    public class Projector : Behaviour { }
    public class Animator : Behaviour
    {
        public float speed = 1;
        public string state = "";
        /// <summary>
        /// Only the state name is recorded; layer and normalizedTime are ignored, and nothing is
        /// animated.
        /// </summary>
        public void Play(string stateName, int layer, float normalizedTime) => state = stateName;
        public void CrossFade(string stateName, float transitionDuration) => state = stateName;
    }
    public class Sprite : Object { }
    public class TextAsset : Object
    {
        public string text;
    }
    public class ScriptableObject : Object
    {
        public static T CreateInstance<T>() where T : ScriptableObject, new()
        {
            var s = new T();
            // Unity calls Awake before OnEnable when a ScriptableObject is created. Here only
            // OnEnable is sent.
            Message.Call(s, "OnEnable");
            return s;
        }
    }

    [AttributeUsage(AttributeTargets.Field)] public class SerializeField : Attribute { }
    [AttributeUsage(AttributeTargets.Method)] public class ContextMenu : Attribute { public ContextMenu(string itemName) { } }

    public static class Resources
    {
        /// <summary>A text asset is read from Resources/ beside the program; art is a blank placeholder named after the path.</summary>
        public static Object Load(string path) => Load<Object>(path);
        public static T Load<T>(string path) where T : Object
        {
            string file = Path.Combine(AppContext.BaseDirectory, "Resources", path + ".json");
            // Unity gives null for a path with no asset. Here a missing file still yields an
            // object, a blank GameObject left out of the scene list, so null comes only when T
            // doesn't match what was made.
            Object o = typeof(T) == typeof(Sprite) ? new Sprite()
                : File.Exists(file) ? new TextAsset { text = File.ReadAllText(file) }
                : new GameObject(path, false);
            o.name = path;
            return o as T;
        }
    }

    /// <summary>Kept in playerprefs.json in the working folder, so a second run keeps what the first saved.</summary>
    public static class PlayerPrefs
    {
        const string FileName = "playerprefs.json";
        static Dictionary<string, string> values;
        static Dictionary<string, string> Values => values ??= File.Exists(FileName)
            ? JsonSerializer.Deserialize<Dictionary<string, string>>(File.ReadAllText(FileName))
            : new Dictionary<string, string>();
        static void Save() => File.WriteAllText(FileName, JsonSerializer.Serialize(Values));

        public static bool HasKey(string key) => Values.ContainsKey(key);
        public static string GetString(string key, string defaultValue = "") => Values.TryGetValue(key, out var v) ? v : defaultValue;
        public static void SetString(string key, string value)
        {
            Values[key] = value;
            Save();
        }
        public static int GetInt(string key, int defaultValue = 0) => HasKey(key) ? int.Parse(Values[key]) : defaultValue;
        public static void SetInt(string key, int value) => SetString(key, value.ToString());
        public static float GetFloat(string key, float defaultValue = 0) => HasKey(key) ? float.Parse(Values[key], CultureInfo.InvariantCulture) : defaultValue;
        public static void SetFloat(string key, float value) => SetString(key, value.ToString(CultureInfo.InvariantCulture));
        public static void DeleteAll()
        {
            Values.Clear();
            Save();
        }
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);
    }

    public static class Random
    {
        static readonly System.Random random = new System.Random();
        /// <summary>
        /// max itself can't be returned here, since NextDouble stays below 1. Unity's float Range
        /// can return max.
        /// </summary>
        public static float Range(float min, float max) => min + (float)random.NextDouble() * (max - min);
    }
}

namespace UnityEngine.SceneManagement
{
    public struct Scene { public string name; }

    public static class SceneManager
    {
        static Scene active;
        /// <summary>The stand-in's hook: the host builds the named scene's objects (there are no scene files).</summary>
        public static Action<string> sceneBuilder;
        public static Scene GetActiveScene() => active;

        public static void LoadScene(string sceneName)
        {
            // Unity finishes loading a scene in the next frame. Here the old roots are destroyed
            // and the new scene is built inside this call.
            foreach (var g in GameObject.all.ToArray())
                if (g.transform.parent == null && !g.kept) Object.Destroy(g);
            active = new Scene { name = sceneName };
            sceneBuilder?.Invoke(sceneName);
        }
    }
}

// Stand-in for the Unity engine (UnityEngine and UnityEngine.UI), which can't be had here: only the
// members that the scripts and the other stand-ins call, run the way Unity runs them (Awake, Start,
// Update, coroutines, Invoke, Destroy). No rendering, physics or asset files.
// EngineHost is the host's side: it runs frames, loads a scene and clears everything between runs.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        internal bool destroyed;
        public virtual string name { get; set; }

        // As in Unity, a destroyed object compares equal to null.
        public static bool operator ==(Object a, Object b) => ReferenceEquals(a, b) || (Dead(a) && Dead(b));
        public static bool operator !=(Object a, Object b) => !(a == b);
        static bool Dead(Object o) => ReferenceEquals(o, null) || o.destroyed;

        internal virtual void Kill() { destroyed = true; }
        internal static GameObject Owner(Object o) => o as GameObject ?? ((Component)o).gameObject;

        /// <summary>
        /// Destroys at once and runs OnDestroy now, while Unity waits until the end of the current
        /// frame.
        /// </summary>
        public static void Destroy(Object obj)
        {
            if (obj == null) return;
            if (obj is Component c) c.gameObject.components.Remove(c);
            obj.Kill();
        }

        /// <summary>
        /// Marks the root of the object's tree, whereas Unity applies DontDestroyOnLoad only to
        /// root objects and warns for others.
        /// </summary>
        public static void DontDestroyOnLoad(Object target) { Owner(target).transform.root.gameObject.keptOnLoad = true; }

        // Copies the whole tree; references between its parts are pointed at the copies.
        public static Object Instantiate(Object original)
        {
            GameObject source = Owner(original);
            var map = new Dictionary<Object, Object>();
            GameObject copy = source.Clone(null, map);
            copy.name = source.name + "(Clone)";
            foreach (Component c in map.Values.OfType<Component>())
                for (Type t = c.GetType(); t != typeof(Component); t = t.BaseType)
                    foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                        if (f.GetValue(c) is Object v && map.TryGetValue(v, out Object mapped)) f.SetValue(c, mapped);
            // The copy's root is switched on even when the prefab is inactive, so its Awake runs
            // here; Unity keeps the prefab's active state.
            copy.SetActive(true);
            return map[original];
        }

        // Calls a method with no parameters by name, private ones too, as Unity sends its messages.
        internal static void Call(object target, string method)
        {
            MethodInfo m = target.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null);
            // Methods with parameters are not found and a returned IEnumerator is dropped, so an
            // IEnumerator Start does not run as a coroutine, as it would in Unity.
            m?.Invoke(target, BindingFlags.DoNotWrapExceptions, null, null, null);
        }
    }

    public sealed class GameObject : Object
    {
        internal static readonly List<GameObject> scene = new List<GameObject>();
        internal readonly List<Component> components = new List<Component>();
        internal bool keptOnLoad;
        public string tag = "Untagged";
        public bool activeSelf { get; private set; } = true;
        public Transform transform { get; }
        public GameObject gameObject => this;
        public bool activeInHierarchy => activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

        public GameObject(string name)
        {
            this.name = name;
            transform = new Transform { gameObject = this };
            components.Add(transform);
            scene.Add(this);
        }

        public void SetActive(bool value)
        {
            activeSelf = value;
            Wake();
        }

        // Awake runs once, when a component's object is first active.
        void Wake()
        {
            if (!activeInHierarchy) return;
            foreach (Component c in components.ToArray()) if (!c.destroyed) (c as MonoBehaviour)?.DoAwake();
            foreach (Transform child in transform.children.ToArray()) child.gameObject.Wake();
        }

        public T AddComponent<T>() where T : Component, new()
        {
            T c = new T { gameObject = this };
            components.Add(c);
            if (activeInHierarchy) (c as MonoBehaviour)?.DoAwake();
            return c;
        }

        public T GetComponent<T>() where T : class => components.OfType<T>().FirstOrDefault();

        /// <summary>
        /// A tag that is not defined gives null in this stub, unlike Unity, which throws.
        /// </summary>
        public static GameObject FindGameObjectWithTag(string tag) => scene.FirstOrDefault(g => g.tag == tag && g.activeInHierarchy);

        public void SendMessage(string methodName)
        {
            // A message with no receiver is passed over silently, where Unity's default logs an
            // error.
            foreach (Component c in components.ToArray()) Call(c, methodName);
        }

        internal override void Kill()
        {
            if (destroyed) return;
            base.Kill();
            foreach (Transform child in transform.children.ToArray()) child.gameObject.Kill();
            foreach (Component c in components.ToArray()) c.Kill();
            transform.parent = null;
            scene.Remove(this);
        }

        internal GameObject Clone(Transform parent, Dictionary<Object, Object> map)
        {
            var copy = new GameObject(name) { tag = tag, activeSelf = activeSelf };
            map[this] = copy;
            map[transform] = copy.transform;
            copy.transform.parent = parent;
            copy.transform.localPosition = transform.localPosition;
            copy.transform.localRotation = transform.localRotation;
            copy.transform.localScale = transform.localScale;
            foreach (Component c in components.Where(c => c != transform))
                copy.components.Add((Component)(map[c] = c.CloneFor(copy)));
            foreach (Transform child in transform.children.ToArray()) child.gameObject.Clone(copy.transform, map);
            return copy;
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public override string name { get => gameObject.name; set => gameObject.name = value; }
        public T GetComponent<T>() where T : class => gameObject.GetComponent<T>();

        internal virtual Component CloneFor(GameObject owner)
        {
            var c = (Component)MemberwiseClone();
            c.gameObject = owner;
            return c;
        }
    }

    public class Behaviour : Component
    {
        public bool enabled = true;
    }

    public class Coroutine
    {
        internal IEnumerator routine;
        internal double resumeAt;
        internal int steppedInFrame;
    }

    public class WaitForSeconds
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public class MonoBehaviour : Behaviour
    {
        internal static readonly List<MonoBehaviour> live = new List<MonoBehaviour>();
        bool awoken;
        internal bool started;
        List<Coroutine> coroutines = new List<Coroutine>();
        List<KeyValuePair<string, double>> invokes = new List<KeyValuePair<string, double>>();

        internal void DoAwake()
        {
            if (awoken) return;
            awoken = true;
            live.Add(this);
            Call(this, "Awake");
        }

        public Coroutine StartCoroutine(IEnumerator routine)
        {
            var c = new Coroutine { routine = routine };
            coroutines.Add(c);
            Step(c);
            return c;
        }

        public void StopCoroutine(Coroutine routine) { coroutines.Remove(routine); }

        public void Invoke(string methodName, float time) { invokes.Add(new KeyValuePair<string, double>(methodName, Time.now + time)); }

        void Step(Coroutine c)
        {
            c.steppedInFrame = Time.frameCount;
            if (!c.routine.MoveNext()) coroutines.Remove(c);
            else c.resumeAt = Time.now + (c.routine.Current is WaitForSeconds w ? w.seconds : 0);
        }

        // Invokes and coroutines that are due, after Update; WaitForSeconds counts scaled time.
        internal void Tick()
        {
            foreach (var call in invokes.ToArray())
                if (!destroyed && Time.now >= call.Value - 1e-4 && invokes.Remove(call)) Call(this, call.Key);
            foreach (Coroutine c in coroutines.ToArray())
                if (!destroyed && coroutines.Contains(c) && c.steppedInFrame != Time.frameCount && Time.now >= c.resumeAt - 1e-4) Step(c);
        }

        internal override void Kill()
        {
            base.Kill();
            coroutines.Clear();
            invokes.Clear();
            if (live.Remove(this)) Call(this, "OnDestroy");
        }

        internal override Component CloneFor(GameObject owner)
        {
            var b = (MonoBehaviour)base.CloneFor(owner);
            b.awoken = b.started = false;
            b.coroutines = new List<Coroutine>();
            b.invokes = new List<KeyValuePair<string, double>>();
            return b;
        }
    }

    public class Transform : Component
    {
        internal readonly List<Transform> children = new List<Transform>();
        Transform mParent;
        public Vector3 localPosition;
        public Quaternion localRotation = Quaternion.identity;
        public Vector3 localScale = Vector3.one;

        public Transform parent
        {
            get => mParent;
            set { mParent?.children.Remove(this); mParent = value; value?.children.Add(this); }
        }
        public Transform root => mParent == null ? this : mParent.root;
        public int childCount => children.Count;
        public Transform GetChild(int index) => children[index];
        public Vector3 position
        {
            // Adds only the parent's position, while Unity also applies the parent's rotation and
            // scale.
            get => mParent == null ? localPosition : mParent.position + localPosition;
            set => localPosition = mParent == null ? value : value - mParent.position;
        }
        /// <summary>
        /// Returns the local rotation, not combined with the parents' rotations as Unity's is.
        /// </summary>
        public Quaternion rotation { get => localRotation; set => localRotation = value; }
        public void Translate(Vector3 translation) { localPosition += localRotation * translation; }
    }

    public struct Vector3
    {
        public float x, y, z;
        public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
        public static Vector3 one => new Vector3(1, 1, 1);
        public static Vector3 forward => new Vector3(0, 0, 1);
        public static Vector3 operator *(Vector3 v, float f) => new Vector3(v.x * f, v.y * f, v.z * f);
        public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
        public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
        public static Vector3 Lerp(Vector3 a, Vector3 b, float t) => a + (b - a) * t;
    }

    public struct Quaternion
    {
        System.Numerics.Quaternion q;
        const float Degrees = MathF.PI / 180;
        public static Quaternion identity => new Quaternion { q = System.Numerics.Quaternion.Identity };
        // Unity turns about z, then x, then y: the order of yaw, pitch and roll here.
        public static Quaternion Euler(float x, float y, float z) =>
            new Quaternion { q = System.Numerics.Quaternion.CreateFromYawPitchRoll(y * Degrees, x * Degrees, z * Degrees) };
        public static Vector3 operator *(Quaternion r, Vector3 v)
        {
            var t = System.Numerics.Vector3.Transform(new System.Numerics.Vector3(v.x, v.y, v.z), r.q);
            return new Vector3(t.X, t.Y, t.Z);
        }
    }

    public static class Time
    {
        public static float timeScale = 1, deltaTime, unscaledDeltaTime;
        internal static double now;
        internal static int frameCount;
    }

    public static class Random
    {
        internal static System.Random generator = new System.Random();
        // The upper bound is excluded, as in Unity's integer overload.
        public static int Range(int min, int max) => min < max ? generator.Next(min, max) : min;
    }

    public static class Debug
    {
        public static void Log(object message) { Console.WriteLine(message); }
    }

    public static class Application
    {
        public static string loadedLevelName = "";
        // No browser and no network here: the URL is only printed.
        public static void OpenURL(string url) { Console.WriteLine("OpenURL " + url); }
    }

    public static class PlayerPrefs
    {
        /// <summary>
        /// Values live in memory only and Reset clears them, whereas Unity keeps them on disk
        /// between runs.
        /// </summary>
        internal static readonly Dictionary<string, object> values = new Dictionary<string, object>();
        static T Get<T>(string key, T defaultValue) => values.TryGetValue(key, out object v) && v is T t ? t : defaultValue;
        public static int GetInt(string key, int defaultValue = 0) => Get(key, defaultValue);
        public static void SetInt(string key, int value) { values[key] = value; }
        public static float GetFloat(string key, float defaultValue = 0) => Get(key, defaultValue);
        public static void SetFloat(string key, float value) { values[key] = value; }
        public static string GetString(string key, string defaultValue = "") => Get(key, defaultValue);
        public static void SetString(string key, string value) { values[key] = value; }
    }

    public static class Resources
    {
        static readonly Dictionary<string, Object> assets = new Dictionary<string, Object>();

        // The host adds a prefab or asset under its path; a prefab is taken out of the scene.
        public static void Add(string path, Object asset)
        {
            if (asset is GameObject go) GameObject.scene.Remove(go);
            assets[path] = asset;
        }

        // Where nothing was added (art, screens not in this code), a blank placeholder named after the path.
        public static Object Load(string path)
        {
            // Unity returns null for a path with no asset.
            if (!assets.ContainsKey(path))
            {
                var placeholder = new GameObject(path);
                placeholder.SetActive(false);
                Add(path, placeholder);
            }
            return assets[path];
        }

        public static T Load<T>(string path) where T : Object, new()
        {
            // Here too a missing asset is made up, where Unity gives null.
            if (!assets.ContainsKey(path)) assets[path] = new T { name = path };
            return assets[path] as T;
        }

        internal static void Clear() { assets.Clear(); }
    }

    public class AudioClip : Object { }

    public class Sprite : Object { }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public bool isPlaying { get; private set; }
        public void Play() { isPlaying = true; Console.WriteLine("[sound] " + name + " plays " + clip?.name); }
        public void Stop() { isPlaying = false; }
        public void PlayOneShot(AudioClip oneShot) { isPlaying = true; Console.WriteLine("[sound] " + name + " plays " + oneShot?.name + " once"); }
    }

    public class Animator : Behaviour
    {
        public string stateName { get; private set; }
        public void Play(string stateName) { this.stateName = stateName; }
    }

    public class Camera : Behaviour
    {
        public float fieldOfView = 60, nearClipPlane = 0.3f;
    }

    public static class EngineHost
    {
        public const float frameTime = 0.02f;

        // Runs frames over a span of unscaled time: Start once, then Update, then invokes and coroutines.
        public static void Run(float seconds)
        {
            for (int i = (int)Math.Round(seconds / frameTime); i > 0; i--)
            {
                Time.frameCount++;
                Time.unscaledDeltaTime = frameTime;
                Time.deltaTime = frameTime * Time.timeScale;
                Time.now += Time.deltaTime;
                foreach (MonoBehaviour b in Running())
                    if (!b.started) { b.started = true; Object.Call(b, "Start"); }
                foreach (MonoBehaviour b in Running()) Object.Call(b, "Update");
                // Coroutines of an object that is switched off only pause and carry on when it is
                // on again, while Unity stops them on deactivation.
                foreach (MonoBehaviour b in Running()) b.Tick();
            }
        }

        static IEnumerable<MonoBehaviour> Running() =>
            MonoBehaviour.live.ToArray().Where(b => !b.destroyed && b.enabled && b.gameObject.activeInHierarchy);

        public static GameObject Find(string name) => GameObject.scene.FirstOrDefault(g => g.name == name && g.activeInHierarchy);

        // Destroys the scene's root objects but those kept with DontDestroyOnLoad.
        public static void LoadScene(string name)
        {
            // Unity's SceneManager.LoadScene finishes at the next frame and loads the scene's
            // objects; this destroys at once and loads none.
            Application.loadedLevelName = name;
            foreach (GameObject go in GameObject.scene.ToArray())
                if (go.transform.parent == null && !go.keptOnLoad) Object.Destroy(go);
        }

        // Clears the scene and the engine's statics, for a new run.
        public static void Reset()
        {
            foreach (GameObject go in GameObject.scene.ToArray()) Object.Destroy(go);
            GameObject.scene.Clear();
            MonoBehaviour.live.Clear();
            Resources.Clear();
            PlayerPrefs.values.Clear();
            Time.timeScale = 1;
            Time.now = 0;
            Application.loadedLevelName = "";
        }
    }
}

namespace UnityEngine.UI
{
    public class Text : Behaviour
    {
        public string text;
    }

    public class Slider : Behaviour
    {
        float mValue;
        // Kept between its default bounds 0 and 1, as a slider does.
        public float value { get => mValue; set => mValue = Math.Clamp(value, 0f, 1f); }
    }

    public class Image : Behaviour
    {
        public Sprite sprite;
    }
}

/*
 * Stand-in for the Unity engine (UnityEngine): objects, components, the frame loop, maths,
 * PlayerPrefs and the rest that the scripts call, as ../../README.md describes. Not Unity: a small
 * model of it that lets the scripts run on a machine without it. Engine is the player's hook.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Reflection;
using System.Text;
using System.Text.Json;
using System.Text.RegularExpressions;

namespace UnityEngine
{
    public class Object
    {
        public virtual string name { get; set; }
        internal bool destroyed;

        public static GameObject Instantiate(GameObject original, Transform parent)
        {
            var map = new Dictionary<Object, Object>();
            var copy = Copy(original, parent, map);
            copy.name = original.name + "(Clone)";
            foreach (var c in map.Values.OfType<Component>())
                for (var t = c.GetType(); t != null; t = t.BaseType)
                    foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                        if (f.GetValue(c) is Object o && map.TryGetValue(o, out var n)) f.SetValue(c, n);
            return copy;
        }

        static GameObject Copy(GameObject o, Transform parent, Dictionary<Object, Object> map)
        {
            var g = new GameObject(o.name) { tag = o.tag, active = o.active };
            g.components.Clear();
            map[o] = g;
            foreach (var c in o.components)
            {
                var k = c.Clone();
                k.gameObject = g;
                g.components.Add(k);
                map[c] = k;
            }
            g.transform.children = new List<Transform>();
            g.transform.parentT = null;
            g.transform.SetParent(parent);
            foreach (var child in o.transform.children) Copy(child.gameObject, g.transform, map);
            return g;
        }

        public static void Destroy(Object o) => Engine.doomed.Add(o);

        public static T FindObjectOfType<T>() where T : Object =>
            Engine.Objects.Where(o => o.activeInHierarchy).SelectMany(o => o.components).OfType<T>().FirstOrDefault();
    }

    public class GameObject : Object
    {
        internal List<Component> components = new List<Component>();
        internal bool active = true;
        public string tag = "Untagged";

        public GameObject() : this("New Game Object") { }

        public GameObject(string name)
        {
            this.name = name;
            // Every object gets a RectTransform here; in Unity only UI objects have one, and
            // others have a plain Transform.
            components.Add(new RectTransform { gameObject = this });
            Engine.Objects.Add(this);
        }

        public Transform transform => (Transform)components[0];
        public bool activeSelf => active;
        public bool activeInHierarchy => active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);
        /// <summary>
        /// This only sets the flag: no OnEnable or OnDisable is sent, unlike Unity.
        /// </summary>
        public void SetActive(bool value) => active = value;

        public T AddComponent<T>() where T : Component, new()
        {
            // Awake waits for the next Engine.Step, while Unity calls it inside AddComponent on an
            // active object; an Instantiate clone's scripts wait likewise.
            var c = new T { gameObject = this };
            Engine.Fill(c);
            components.Add(c);
            return c;
        }

        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

        /// <summary>
        /// This compares whole names only, unlike Unity, where a '/' in the argument walks a path
        /// of parents.
        /// </summary>
        public static GameObject Find(string name) => Engine.Objects.FirstOrDefault(o => o.name == name && o.activeInHierarchy);

        /// <summary>
        /// An undefined tag gives null here, unlike Unity, which throws; tag is a plain field that
        /// takes any string, while Unity's tag property refuses undefined tags.
        /// </summary>
        public static GameObject FindGameObjectWithTag(string tag) => Engine.Objects.FirstOrDefault(o => o.tag == tag && o.activeInHierarchy);
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public override string name { get => gameObject.name; set => gameObject.name = value; }
        public T GetComponent<T>() => gameObject.GetComponent<T>();
        /// <summary>
        /// The copy is shallow: array and list fields stay shared with the original, unlike Unity,
        /// which copies serialized arrays and lists into the clone.
        /// </summary>
        internal virtual Component Clone() => (Component)MemberwiseClone();
        internal virtual string Show() => null;
    }

    public class Behaviour : Component { }

    public class MonoBehaviour : Behaviour
    {
        internal bool awoken, started;

        internal override Component Clone()
        {
            var c = (MonoBehaviour)base.Clone();
            c.awoken = c.started = false;
            return c;
        }

        public static void print(object message) => Console.WriteLine(message);

        /// <summary>
        /// This returns nothing; a yielded WWW is waited on, any other yield waits one frame, and
        /// the routine runs on while its object is inactive, unlike Unity, which stops it then.
        /// </summary>
        public void StartCoroutine(IEnumerator routine) => Engine.Advance(new Engine.Routine { owner = this, body = routine });

        public void InvokeRepeating(string methodName, float time, float repeatRate) =>
            Engine.timers.Add(new Engine.Timer { owner = this, method = methodName, next = Engine.time + time, rate = repeatRate });
    }

    public class Transform : Component
    {
        internal Transform parentT;
        internal List<Transform> children = new List<Transform>();
        Vector3 euler;
        public Vector3 localPosition;

        public Vector3 position
        {
            // This adds the parents' local positions only; Unity also applies their rotation and
            // scale.
            get => parent == null ? localPosition : parent.position + localPosition;
            set => localPosition = parent == null ? value : value - parent.position;
        }

        public Vector3 localEulerAngles
        {
            get => euler;
            set => euler = new Vector3(Wrap(value.x), Wrap(value.y), Wrap(value.z));
        }

        static float Wrap(float a) => (a % 360 + 360) % 360;

        public Transform parent => parentT;

        /// <summary>
        /// This keeps localPosition, so the world position changes, unlike Unity's one-argument
        /// SetParent, which keeps the world position.
        /// </summary>
        public void SetParent(Transform p)
        {
            parentT?.children.Remove(this);
            parentT = p;
            p?.children.Add(this);
        }

        public Transform GetChild(int index) => children[index];
        public int childCount => children.Count;
        public void Rotate(Vector3 axis, float angle) => localEulerAngles += axis * angle;

        internal override string Show() =>
            ((localPosition == Vector3.zero ? "" : "at " + localPosition) + (euler == Vector3.zero ? "" : " rot " + euler)).Trim();
    }

    public class RectTransform : Transform
    {
        public Vector2 sizeDelta;
    }

    [AttributeUsage(AttributeTargets.Field)]
    public class SerializeField : Attribute { }

    public struct Vector2
    {
        public float x, y;
        public Vector2(float x, float y) { this.x = x; this.y = y; }
        public static Vector2 up => new Vector2(0, 1);
        public static Vector2 operator *(float d, Vector2 v) => new Vector2(v.x * d, v.y * d);
        public static Vector2 operator +(Vector2 a, Vector2 b) => new Vector2(a.x + b.x, a.y + b.y);
        public override string ToString() => Engine.Format(x, y);
    }

    public struct Vector3
    {
        public float x, y, z;
        public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
        public static Vector3 zero => new Vector3(0, 0, 0);
        public static Vector3 up => new Vector3(0, 1, 0);
        public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
        public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
        public static Vector3 operator *(Vector3 v, float d) => new Vector3(v.x * d, v.y * d, v.z * d);
        /// <summary>
        /// The comparison is exact, unlike Unity's ==, which counts vectors less than about 1e-5
        /// apart as equal.
        /// </summary>
        public static bool operator ==(Vector3 a, Vector3 b) => a.x == b.x && a.y == b.y && a.z == b.z;
        public static bool operator !=(Vector3 a, Vector3 b) => !(a == b);
        public override bool Equals(object o) => o is Vector3 v && v == this;
        public override int GetHashCode() => HashCode.Combine(x, y, z);
        public static Vector3 Lerp(Vector3 a, Vector3 b, float t) => a + (b - a) * Math.Clamp(t, 0, 1);
        public override string ToString() => Engine.Format(x, y, z);
    }

    public struct Color
    {
        public float r, g, b, a;
        public Color(float r, float g, float b, float a = 1) { this.r = r; this.g = g; this.b = b; this.a = a; }
        public static Color white => new Color(1, 1, 1);
        public static Color black => new Color(0, 0, 0);
        public static Color red => new Color(1, 0, 0);
        public override string ToString() => $"#{(int)Math.Round(r * 255):X2}{(int)Math.Round(g * 255):X2}{(int)Math.Round(b * 255):X2}";
    }

    public class Animator : Behaviour
    {
        internal SortedDictionary<string, object> parameters = new SortedDictionary<string, object>();
        /// <summary>
        /// This only stores the value; no state machine runs.
        /// </summary>
        public void SetInteger(string name, int value) => parameters[name] = value;
        public void SetBool(string name, bool value) => parameters[name] = value;
        internal override string Show() => string.Join(" ", parameters.Select(p => p.Key + "=" + p.Value));
    }

    public static class PlayerPrefs
    {
        class Data
        {
            public Dictionary<string, int> Ints { get; set; } = new Dictionary<string, int>();
            public Dictionary<string, string> Strings { get; set; } = new Dictionary<string, string>();
        }

        static string loaded;
        static Data data;

        static Data Prefs
        {
            get
            {
                var file = Path.Combine(Application.persistentDataPath, "prefs.json");
                if (loaded != file)
                {
                    loaded = file;
                    data = File.Exists(file) ? JsonSerializer.Deserialize<Data>(File.ReadAllText(file)) : new Data();
                }
                return data;
            }
        }

        static void Save() => File.WriteAllText(loaded, JsonSerializer.Serialize(data));
        public static int GetInt(string key) => Prefs.Ints.GetValueOrDefault(key);
        public static string GetString(string key) => Prefs.Strings.GetValueOrDefault(key, "");
        /// <summary>
        /// The file is written on every Set; Unity writes PlayerPrefs on PlayerPrefs.Save or at
        /// quit.
        /// </summary>
        public static void SetInt(string key, int value) { Prefs.Ints[key] = value; Save(); }
        public static void SetString(string key, string value) { Prefs.Strings[key] = value; Save(); }
    }

    public static class Application
    {
        public static int targetFrameRate;

        public static string persistentDataPath
        {
            get
            {
                // The path comes from PERSISTENT_DATA_PATH or a folder in the home directory, not
                // from Unity's per-app location.
                var path = Environment.GetEnvironmentVariable("PERSISTENT_DATA_PATH");
                if (string.IsNullOrEmpty(path))
                    path = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.UserProfile), ".leads-app");
                Directory.CreateDirectory(path);
                return path;
            }
        }
    }

    public static class Screen
    {
        public static bool fullScreen = true;
    }

    public static class Time
    {
        /// <summary>
        /// This is fixed at 1/60 s; Unity measures the last frame.
        /// </summary>
        public static float deltaTime => 1f / 60;
    }

    public static class Random
    {
        static readonly System.Random random = new System.Random();
        public static int Range(int min, int max) => random.Next(min, max);
    }

    public struct Rect
    {
        public Rect(float x, float y, float width, float height) { }
    }

    public static class GUI
    {
        public static void Label(Rect position, string text) => Engine.drawing.Add(text);

        /// <summary>
        /// A click is only Engine.Pressed equal to the label text; the Rect is ignored.
        /// </summary>
        public static bool Button(Rect position, string text)
        {
            Engine.drawing.Add("[" + text + "]");
            if (Engine.Pressed != text) return false;
            Engine.Pressed = null;
            return true;
        }
    }

    public class WWW
    {
        public string error;
        public bool isDone;

        /// <summary>
        /// This blocks while sending, then reports isDone 10 frames later; only error is kept, with
        /// no downloaded text, unlike Unity.
        /// </summary>
        public WWW(string url)
        {
            var r = Engine.Send(HttpMethod.Get, url, null);
            Engine.Later(() => { error = r.error; isDone = true; });
        }

        public void Dispose() { }
    }

    /* Not Unity: the frame loop and the hooks that the player drives. */
    public static class Engine
    {
        internal class Routine { public MonoBehaviour owner; public IEnumerator body; public WWW wait; public int frame; }
        internal class Timer { public MonoBehaviour owner; public string method; public float next, rate; }

        public static List<GameObject> Objects = new List<GameObject>();
        public static Dictionary<string, Action> Scenes = new Dictionary<string, Action>();
        public static HashSet<string> Asked = new HashSet<string>(), Granted = new HashSet<string>();
        public static List<string> Gui = new List<string>();
        public static string Pressed;
        internal static string pending;
        internal static float time;
        internal static int frame;
        internal static List<string> drawing = new List<string>();
        internal static List<Object> doomed = new List<Object>();
        internal static List<Routine> routines = new List<Routine>();
        internal static List<Timer> timers = new List<Timer>();
        static List<(int due, Action run)> web = new List<(int, Action)>();
        static readonly HttpClient http = new HttpClient { Timeout = TimeSpan.FromSeconds(5) };

        public static int WebWaiting => web.Count;

        public static void Reset()
        {
            Objects.Clear(); web.Clear(); routines.Clear(); timers.Clear(); doomed.Clear();
            Asked.Clear(); Granted.Clear(); Gui.Clear();
            Pressed = pending = null;
        }

        public static void Step()
        {
            if (pending != null)
            {
                foreach (var o in Objects) o.destroyed = true;
                Objects.Clear(); routines.Clear(); timers.Clear();
                var scene = pending;
                pending = null;
                Scenes[scene]();
            }
            var all = Objects.SelectMany(o => o.components).OfType<MonoBehaviour>().ToList();
            foreach (var b in all) if (!b.awoken && Live(b)) { b.awoken = true; Call(b, "Awake"); }
            foreach (var b in all) if (!b.started && Live(b)) { b.started = true; Call(b, "Start"); }
            foreach (var b in all) if (Live(b)) Call(b, "Update");
            foreach (var r in routines.ToList()) if (r.frame != frame && (r.wait == null || r.wait.isDone)) Advance(r);
            foreach (var t in timers.ToList()) if (Live(t.owner) && time >= t.next) { t.next += t.rate; Call(t.owner, t.method); }
            foreach (var w in web.ToList()) if (frame >= w.due) { web.Remove(w); Run(w.run); }
            drawing = new List<string>();
            foreach (var b in Objects.SelectMany(o => o.components).OfType<MonoBehaviour>().ToList()) if (Live(b)) Call(b, "OnGUI");
            Gui = drawing;
            foreach (var o in doomed) Remove(o);
            doomed.Clear();
            time += Time.deltaTime;
            frame++;
        }

        static void Remove(Object o)
        {
            o.destroyed = true;
            if (o is Component c) { c.gameObject.components.Remove(c); return; }
            var g = (GameObject)o;
            Objects.Remove(g);
            foreach (var child in g.transform.children.ToList()) Remove(child.gameObject);
            g.transform.SetParent(null);
        }

        static bool Live(MonoBehaviour b) => !b.destroyed && !b.gameObject.destroyed && b.gameObject.activeInHierarchy;

        static void Call(MonoBehaviour b, string message)
        {
            for (var t = b.GetType(); t != null; t = t.BaseType)
            {
                var m = t.GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, Type.EmptyTypes);
                if (m != null) { Run(() => m.Invoke(b, null)); return; }
            }
        }

        public static void Run(Action action)
        {
            try { action(); }
            catch (Exception e)
            {
                if (e is TargetInvocationException) e = e.InnerException;
                Console.WriteLine(e.GetType().Name + ": " + e.Message + Environment.NewLine + e.StackTrace?.Split('\n')[0]);
            }
        }

        internal static void Advance(Routine r)
        {
            r.frame = frame;
            if (!routines.Contains(r)) routines.Add(r);
            var more = false;
            Run(() => more = r.body.MoveNext());
            if (!more || r.owner.destroyed) routines.Remove(r);
            else r.wait = r.body.Current as WWW;
        }

        internal static void Fill(object o)
        {
            for (var t = o.GetType(); t != null; t = t.BaseType)
                foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (!f.IsPublic && !f.IsDefined(typeof(SerializeField))) continue;
                    var type = f.FieldType;
                    var value = f.GetValue(o);
                    if (type == typeof(string)) value ??= "";
                    else if (type.IsArray) value ??= Array.CreateInstance(type.GetElementType(), 0);
                    else if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>)) value ??= Activator.CreateInstance(type);
                    else if (type.IsClass && type.IsDefined(typeof(SerializableAttribute)) && !typeof(Object).IsAssignableFrom(type))
                    {
                        value ??= Activator.CreateInstance(type);
                        Fill(value);
                    }
                    f.SetValue(o, value);
                }
        }

        /* A request goes out at once; what it answered reaches the scripts 10 frames later. */
        internal static void Later(Action run) => web.Add((frame + 10, run));

        internal static (bool ok, string text, string error) Send(HttpMethod method, string url, string body)
        {
            var baseUrl = Environment.GetEnvironmentVariable("WEB_BASE_URL");
            if (!string.IsNullOrEmpty(baseUrl)) url = Regex.Replace(url, @"^\w+://[^/]+", baseUrl.TrimEnd('/'));
            try
            {
                var request = new HttpRequestMessage(method, url);
                if (body != null) request.Content = new StringContent(body, Encoding.UTF8, "application/json");
                var response = http.Send(request);
                var text = new StreamReader(response.Content.ReadAsStream()).ReadToEnd();
                return (response.IsSuccessStatusCode, text, response.IsSuccessStatusCode ? null : (int)response.StatusCode + " " + response.ReasonPhrase);
            }
            catch (Exception e)
            {
                return (false, null, e.Message);
            }
        }

        internal static string Format(params float[] values) =>
            "(" + string.Join(", ", values.Select(v => v.ToString("0.##", CultureInfo.InvariantCulture))) + ")";
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        public static void LoadScene(string sceneName) => Engine.pending = sceneName;
        /// <summary>
        /// This returns no AsyncOperation, unlike Unity, and switches the way LoadScene does, at
        /// the start of the next Engine.Step.
        /// </summary>
        public static void LoadSceneAsync(string sceneName) => Engine.pending = sceneName;
    }
}

namespace UnityEngine.Android
{
    public static class Permission
    {
        public const string ExternalStorageRead = "android.permission.READ_EXTERNAL_STORAGE";

        public static bool HasUserAuthorizedPermission(string permission) => Engine.Granted.Contains(permission);

        /// <summary>
        /// No dialog is shown; the request is only recorded until the player's allow command grants
        /// it.
        /// </summary>
        public static void RequestUserPermission(string permission)
        {
            if (!Engine.Granted.Contains(permission) && Engine.Asked.Add(permission))
                Console.WriteLine("permission asked: " + permission);
        }
    }
}

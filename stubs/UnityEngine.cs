// Stand-in for the Unity engine: only the members that the game's scripts call, and a plain
// frame loop (Engine) that plays the engine's part. It draws nothing and plays no sound.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Net.NetworkInformation;
using System.Reflection;
using System.Text.Json;
using System.Threading.Tasks;

namespace UnityEngine
{
    public enum HideFlags { None, DontSave }
    public enum NetworkReachability { NotReachable, ReachableViaCarrierDataNetwork, ReachableViaLocalAreaNetwork }

    public class HideInInspector : Attribute { }
    public class ExecuteInEditMode : Attribute { }
    public class Header : Attribute { public Header(string header) { } }
    public class AddComponentMenu : Attribute { public AddComponentMenu(string menuName) { } }

    public class Object
    {
        public string name;
        public HideFlags hideFlags;
        internal bool destroyed;

        /// <summary>
        /// Casts to GameObject, so a Component cannot be copied here, whereas Unity's Instantiate
        /// also accepts a component and copies its GameObject.
        /// </summary>
        public static Object Instantiate(Object original) { return Engine.Instantiate((GameObject)original, null); }
        public static Object Instantiate(Object original, Transform parent) { return Engine.Instantiate((GameObject)original, parent); }
        /// <summary>
        /// The rotation is ignored, whereas Unity applies it to the copy.
        /// </summary>
        public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
        {
            GameObject copy = Engine.Instantiate((GameObject)original, null);
            copy.transform.position = position;
            return copy;
        }

        /// <summary>
        /// Marks the object at once and calls no OnDisable or OnDestroy, unlike Unity; Engine.Frame
        /// drops it from the scene at the end of the frame.
        /// </summary>
        public static void Destroy(Object obj)
        {
            obj.destroyed = true;
            if (obj is GameObject go)
                foreach (Transform child in go.transform.children)
                    Destroy(child.gameObject);
        }

        /// <summary>
        /// Uses the same deferred removal as Destroy, unlike Unity's immediate destruction.
        /// </summary>
        public static void DestroyImmediate(Object obj) { Destroy(obj); }
    }

    public class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool isPrefab;
        internal bool m_active = true;
        public readonly Transform transform;

        public GameObject(string name)
        {
            this.name = name;
            transform = Attach(new RectTransform());
            Engine.objects.Add(this);
        }

        public bool activeSelf { get { return m_active; } }
        public bool activeInHierarchy
        {
            get { return m_active && !destroyed && !isPrefab && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
        }
        public bool active { get { return activeInHierarchy; } set { SetActive(value); } }

        public void SetActive(bool value)
        {
            bool before = activeInHierarchy;
            m_active = value;
            if (activeInHierarchy != before)
                Engine.Activate(this, value);
        }

        public T GetComponent<T>() where T : Component { return components.OfType<T>().FirstOrDefault(); }

        public T AddComponent<T>() where T : Component, new()
        {
            T component = Attach(new T());
            if (activeInHierarchy && component is MonoBehaviour behaviour)
                behaviour.Wake();
            return component;
        }

        internal T Attach<T>(T component) where T : Component
        {
            component.gameObject = this;
            components.Add(component);
            return component;
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform { get { return gameObject.transform; } }
        public T GetComponent<T>() where T : Component { return gameObject.GetComponent<T>(); }
        /// <summary>
        /// A shallow copy, so lists and arrays are shared with the original, unlike Unity's
        /// Instantiate, which copies serialized collections.
        /// </summary>
        internal Component Copy() { return (Component)MemberwiseClone(); }
    }

    public class Behaviour : Component
    {
        private bool m_enabled = true;
        public bool enabled
        {
            get { return m_enabled; }
            set
            {
                m_enabled = value;
                if (this is MonoBehaviour behaviour && gameObject.activeInHierarchy)
                {
                    if (value) behaviour.Wake(); else behaviour.Sleep();
                }
            }
        }
        public bool isActiveAndEnabled { get { return enabled && gameObject.activeInHierarchy; } }
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool awoken, started, enabledCalled;

        public void StartCoroutine(IEnumerator routine) { Engine.StartCoroutine(this, routine); }
        public void Invoke(string methodName, float time) { Engine.invokes.Add((this, methodName, Engine.time + time)); }

        internal bool Has(string message) { return Method(message) != null; }
        internal void Call(string message, params object[] args) { Method(message)?.Invoke(this, args); }
        private MethodInfo Method(string message)
        {
            return GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
        }

        // Awake once, then OnEnable while the behaviour is enabled on an active GameObject.
        internal void Wake()
        {
            if (!awoken) { awoken = true; Call("Awake"); }
            if (enabled && !enabledCalled && gameObject.activeInHierarchy) { enabledCalled = true; Call("OnEnable"); }
        }

        internal void Sleep()
        {
            if (enabledCalled) { enabledCalled = false; Call("OnDisable"); }
        }
    }

    public class Transform : Component
    {
        internal readonly List<Transform> children = new List<Transform>();
        private Transform m_parent;
        /// <summary>
        /// A plain field: moving a parent does not move its children, unlike Unity's world
        /// position.
        /// </summary>
        public Vector3 position;
        public Vector3 eulerAngles;

        public Transform parent
        {
            get { return m_parent; }
            set
            {
                m_parent?.children.Remove(this);
                m_parent = value;
                m_parent?.children.Add(this);
            }
        }

        /// <summary>
        /// Matches direct children by name only, whereas Unity's Find also accepts paths such as
        /// a/b.
        /// </summary>
        public Transform Find(string name) { return children.FirstOrDefault(child => child.gameObject.name == name); }
        public Transform FindChild(string name) { return Find(name); }
        public void Rotate(Vector3 eulers) { Rotate(eulers.x, eulers.y, eulers.z); }
        public void Rotate(float xAngle, float yAngle, float zAngle)
        {
            // Adds the angles as they are, with no wrapping into 0 to 360 as Unity's eulerAngles
            // does.
            eulerAngles = new Vector3(eulerAngles.x + xAngle, eulerAngles.y + yAngle, eulerAngles.z + zAngle);
        }
    }

    // Every GameObject of the stand-in has a RectTransform, as UI objects do in Unity.
    public class RectTransform : Transform
    {
        public Vector2 sizeDelta;
        /// <summary>
        /// The origin is fixed at (0, 0), whereas Unity offsets it by the pivot.
        /// </summary>
        public Rect rect { get { return new Rect(0, 0, sizeDelta.x, sizeDelta.y); } }
    }

    public struct Rect
    {
        public float x, y, width, height;
        public Rect(float x, float y, float width, float height) { this.x = x; this.y = y; this.width = width; this.height = height; }
    }

    public struct Vector2
    {
        public float x, y;
        public Vector2(float x, float y) { this.x = x; this.y = y; }
        public static implicit operator Vector3(Vector2 v) { return new Vector3(v.x, v.y, 0); }
        public override string ToString() { return "(" + x + ", " + y + ")"; }
    }

    public struct Vector3
    {
        public float x, y, z;
        public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
        public static implicit operator Vector2(Vector3 v) { return new Vector2(v.x, v.y); }
    }

    public struct Quaternion
    {
        public static Quaternion identity { get { return new Quaternion(); } }
    }

    public struct Color
    {
        public float r, g, b, a;
        public Color(float r, float g, float b, float a) { this.r = r; this.g = g; this.b = b; this.a = a; }
        public static Color white { get { return new Color(1, 1, 1, 1); } }
    }

    public static class Random
    {
        private static readonly System.Random random = new System.Random();
        public static int Range(int min, int max) { return min < max ? random.Next(min, max) : min; }
        /// <summary>
        /// NextDouble stays below 1, so max never comes out, whereas Unity's float Range can return
        /// it.
        /// </summary>
        public static float Range(float min, float max) { return min + (float)random.NextDouble() * (max - min); }
    }

    public static class Time
    {
        public static float deltaTime { get; internal set; }
    }

    public static class Debug
    {
        public static void Log(object message) { Console.WriteLine(message); }
    }

    public static class Mathf
    {
        public static int CeilToInt(float f) { return (int)Math.Ceiling(f); }
        public static int FloorToInt(float f) { return (int)Math.Floor(f); }
        public static float Floor(float f) { return (float)Math.Floor(f); }
        public static float Clamp(float value, float min, float max) { return Math.Max(min, Math.Min(max, value)); }
    }

    public class Mesh : Object
    {
        public Vector3[] vertices;
        public int[] triangles;
        public Vector2[] uv;
        public Vector2[] uv2;
    }

    public class Texture2D : Object
    {
        public int width, height;

        // The size is read from a PNG's header; nothing is decoded.
        public Texture2D(byte[] bytes)
        {
            if (bytes.Length >= 24)
            {
                width = bytes[16] << 24 | bytes[17] << 16 | bytes[18] << 8 | bytes[19];
                height = bytes[20] << 24 | bytes[21] << 16 | bytes[22] << 8 | bytes[23];
            }
        }
    }

    public class Sprite : Object
    {
        public Texture2D texture;

        public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot)
        {
            // The rect and pivot are ignored; Unity cuts the sprite from the rect and places its
            // origin at the pivot.
            return new Sprite { texture = texture, name = texture.name };
        }
    }

    public class SpriteRenderer : Behaviour
    {
        public Sprite sprite;
        public Color color = Color.white;
    }

    public class Animator : Behaviour
    {
        private readonly Dictionary<string, bool> bools = new Dictionary<string, bool>();
        /// <summary>
        /// Any parameter name is stored, whereas Unity's Animator knows only its controller's
        /// parameters and warns on others.
        /// </summary>
        public void SetBool(string name, bool value) { bools[name] = value; }
        public bool GetBool(string name) { return bools.TryGetValue(name, out bool value) && value; }
    }

    public class AudioClip : Object { }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public bool isPlaying;

        public void Play()
        {
            // Only logs; isPlaying stays true, whereas Unity clears it when the clip ends.
            isPlaying = true;
            Debug.Log("AudioSource plays " + clip.name + " at volume " + AudioListener.volume);
        }
    }

    public static class AudioListener
    {
        public static float volume = 1;
    }

    public class Shader : Object { }

    public class Material : Object
    {
        public Shader shader;
        public float angle;
        public Vector2 center, radius;
        public Material(Shader shader) { this.shader = shader; }
    }

    public class RenderTexture : Object
    {
        public Color[] pixels = new Color[0];
    }

    public static class Graphics
    {
        public static void Blit(RenderTexture source, RenderTexture dest, Material mat)
        {
            // Copies the pixels and ignores the material, whereas Unity renders through the
            // material's shader.
            dest.pixels = (Color[])source.pixels.Clone();
        }
    }

    public class WaitForSeconds
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public static class Application
    {
        // The example's `net off` and the tests take this device's connection away with it.
        public static bool connectionTakenAway;

        public static NetworkReachability internetReachability
        {
            get
            {
                bool up = NetworkInterface.GetAllNetworkInterfaces().Any(i => i.OperationalStatus != OperationalStatus.Down);
                return up && !connectionTakenAway ? NetworkReachability.ReachableViaLocalAreaNetwork : NetworkReachability.NotReachable;
            }
        }

        public static string persistentDataPath
        {
            get
            {
                // Unity's path depends on the company and product names; here it comes from
                // PERSISTENT_DATA_PATH, or else a .packopening folder in the user profile, created
                // on each read.
                string path = Environment.GetEnvironmentVariable("PERSISTENT_DATA_PATH");
                if (string.IsNullOrEmpty(path))
                    path = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.UserProfile), ".packopening");
                Directory.CreateDirectory(path);
                return path;
            }
        }
    }

    public static class JsonUtility
    {
        private static readonly JsonSerializerOptions options = new JsonSerializerOptions { IncludeFields = true };
        /// <summary>
        /// System.Text.Json also writes public properties and needs no [Serializable] attribute,
        /// unlike Unity's JsonUtility.
        /// </summary>
        public static string ToJson(object obj) { return JsonSerializer.Serialize(obj, obj.GetType(), options); }
        public static T FromJson<T>(string json) { return JsonSerializer.Deserialize<T>(json, options); }
    }

    public class WWW
    {
        private static readonly HttpClient client = new HttpClient { Timeout = TimeSpan.FromSeconds(10) };
        private readonly Task<HttpResponseMessage> request;
        private byte[] bytes;
        private string m_error;
        public readonly string url;

        public WWW(string url)
        {
            this.url = url;
            request = client.GetAsync(url);
        }

        public bool isDone { get { return request.IsCompleted; } }
        public string error { get { Finish(); return m_error; } }
        public string text { get { Finish(); return bytes == null ? "" : System.Text.Encoding.UTF8.GetString(bytes); } }
        public Texture2D texture { get { Finish(); return new Texture2D(bytes ?? new byte[0]) { name = Path.GetFileName(url) }; } }

        // Waits for the GET and its body.
        internal void Finish()
        {
            if (bytes != null || m_error != null)
                return;
            try
            {
                HttpResponseMessage response = request.Result;
                if (response.IsSuccessStatusCode)
                    bytes = response.Content.ReadAsByteArrayAsync().Result;
                else
                    m_error = (int)response.StatusCode + " " + response.ReasonPhrase;
            }
            catch (AggregateException e)
            {
                m_error = e.InnerException.Message;
            }
        }
    }

    /// <summary>
    /// The engine's part: the scene's objects, the frame loop, Instantiate, coroutines and Invoke.
    /// Not Unity's API.
    /// </summary>
    public static class Engine
    {
        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<(MonoBehaviour owner, string method, float due)> invokes = new List<(MonoBehaviour, string, float)>();
        private static readonly List<(MonoBehaviour owner, IEnumerator routine)> routines = new List<(MonoBehaviour, IEnumerator)>();
        private static readonly Dictionary<IEnumerator, float> waits = new Dictionary<IEnumerator, float>();
        internal static float time;
        public static RenderTexture screen = new RenderTexture { pixels = new[] { Color.white } };
        public static RenderTexture lastFrame;

        /// <summary>Empties the scene, so that a new one starts fresh.</summary>
        public static void Clear()
        {
            objects.Clear();
            invokes.Clear();
            routines.Clear();
            waits.Clear();
            time = 0;
            admob.Admob.instance = null;
        }

        /// <summary>A GameObject kept out of the frame loop, for Instantiate to copy.</summary>
        public static GameObject Prefab(string name)
        {
            return new GameObject(name) { isPrefab = true };
        }

        public static IEnumerable<GameObject> ActiveObjects()
        {
            // Walks depth-first from each root in creation order, which fixes the order of Start
            // and Update calls that Unity leaves unspecified.
            return objects.Where(go => go.transform.parent == null).SelectMany(Tree).Where(go => go.activeInHierarchy);
        }

        private static IEnumerable<GameObject> Tree(GameObject go)
        {
            return new[] { go }.Concat(go.transform.children.SelectMany(child => Tree(child.gameObject)));
        }

        private static List<MonoBehaviour> Behaviours()
        {
            return ActiveObjects().SelectMany(go => go.components.OfType<MonoBehaviour>()).ToList();
        }

        /// <summary>Runs one frame of deltaTime seconds.</summary>
        public static void Frame(float deltaTime)
        {
            // No FixedUpdate, LateUpdate or OnDestroy ever runs, and OnRenderImage is called on
            // any active behaviour that has it, not only on cameras as in Unity.
            Time.deltaTime = deltaTime;
            time += deltaTime;
            List<MonoBehaviour> behaviours = Behaviours();
            foreach (MonoBehaviour behaviour in behaviours)
                if (behaviour.isActiveAndEnabled && !behaviour.started) { behaviour.started = true; behaviour.Call("Start"); }
            foreach (MonoBehaviour behaviour in behaviours)
                if (behaviour.isActiveAndEnabled && behaviour.started) behaviour.Call("Update");

            foreach (var invoke in invokes.ToList())
                if (time >= invoke.due) { invokes.Remove(invoke); if (!invoke.owner.destroyed) invoke.owner.Call(invoke.method); }

            foreach (var routine in routines.ToList())
            {
                if (!routine.owner.gameObject.activeInHierarchy)
                    routines.Remove(routine);
                else if (time >= waits[routine.routine] && !Step(routine.routine))
                    routines.Remove(routine);
            }

            RenderTexture source = screen;
            foreach (MonoBehaviour behaviour in behaviours.Where(b => b.isActiveAndEnabled && b.Has("OnRenderImage")))
            {
                RenderTexture destination = new RenderTexture();
                behaviour.Call("OnRenderImage", source, destination);
                source = destination;
            }
            lastFrame = source;

            objects.RemoveAll(go => go.destroyed);
            foreach (GameObject go in objects)
                go.transform.children.RemoveAll(child => child.gameObject.destroyed);
        }

        internal static void StartCoroutine(MonoBehaviour owner, IEnumerator routine)
        {
            if (Step(routine))
                routines.Add((owner, routine));
        }

        // Runs a coroutine to its next yield: null waits a frame, WaitForSeconds its time, and a
        // WWW its GET, which this stand-in finishes before the next frame.
        private static bool Step(IEnumerator routine)
        {
            if (!routine.MoveNext())
                return false;
            waits[routine] = routine.Current is WaitForSeconds wait ? time + wait.seconds : time;
            (routine.Current as WWW)?.Finish();
            return true;
        }

        // Awake and OnEnable, or OnDisable, on a GameObject and its active children.
        internal static void Activate(GameObject go, bool on)
        {
            foreach (MonoBehaviour behaviour in go.components.OfType<MonoBehaviour>().ToList())
            {
                if (go.activeInHierarchy != on)
                    return;
                if (on) behaviour.Wake(); else behaviour.Sleep();
            }
            foreach (Transform child in go.transform.children.ToList())
                if (child.gameObject.activeSelf)
                    Activate(child.gameObject, on);
        }

        /// <summary>An active copy of original and its children, with references inside it pointing at the copies.</summary>
        internal static GameObject Instantiate(GameObject original, Transform parent)
        {
            Dictionary<object, object> copies = new Dictionary<object, object>();
            GameObject copy = Copy(original, copies);
            copy.name = original.name + "(Clone)";
            foreach (Component component in copies.Values.OfType<Component>())
                for (Type type = component.GetType(); type != typeof(Component); type = type.BaseType)
                    foreach (FieldInfo field in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                        if (field.GetValue(component) is Object value && copies.TryGetValue(value, out object replacement))
                            field.SetValue(component, replacement);
            copy.transform.parent = parent;
            // Always activates the copy, whereas Unity's copy keeps the original's active state.
            copy.SetActive(true);
            return copy;
        }

        private static GameObject Copy(GameObject original, Dictionary<object, object> copies)
        {
            GameObject copy = new GameObject(original.name) { m_active = false };
            copies[original] = copy;
            copies[original.transform] = copy.transform;
            copy.transform.position = original.transform.position;
            copy.transform.eulerAngles = original.transform.eulerAngles;
            ((RectTransform)copy.transform).sizeDelta = ((RectTransform)original.transform).sizeDelta;
            foreach (Component component in original.components.Skip(1))
            {
                Component clone = copy.Attach(component.Copy());
                if (clone is MonoBehaviour behaviour)
                    behaviour.awoken = behaviour.started = behaviour.enabledCalled = false;
                copies[component] = clone;
            }
            foreach (Transform child in original.transform.children)
            {
                GameObject childCopy = Copy(child.gameObject, copies);
                childCopy.transform.parent = copy.transform;
                childCopy.m_active = child.gameObject.m_active;
            }
            return copy;
        }
    }
}

/*
 * Stand-in for the Unity engine core (UnityEngine namespace): objects, components, transforms,
 * the frame loop with Awake/Start/Update/OnDestroy and coroutines, scenes, time, input, player
 * prefs in a file, resources and asset bundles read from plain data files. Only the members that
 * the project calls exist. Engine.Tick runs one frame; the start program and the tests drive it.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public struct Vector2
    {
        public float x, y;
        public Vector2(float x, float y) { this.x = x; this.y = y; }
        public static Vector2 zero => new Vector2(0, 0);
        public static Vector2 one => new Vector2(1, 1);
    }

    public struct Vector3
    {
        public float x, y, z;
        public Vector3(float x, float y, float z = 0) { this.x = x; this.y = y; this.z = z; }
        public static Vector3 zero => new Vector3(0, 0, 0);
        public static Vector3 one => new Vector3(1, 1, 1);
        public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
        public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
        public static Vector3 operator *(Vector3 a, float t) => new Vector3(a.x * t, a.y * t, a.z * t);
        /// <summary>
        /// Two vectors count as equal when they are less than 1e-4 apart here, a tolerance ten
        /// times wider than Unity's 1e-5.
        /// </summary>
        public static bool operator ==(Vector3 a, Vector3 b) => Distance(a, b) < 1e-4f;
        public static bool operator !=(Vector3 a, Vector3 b) => !(a == b);
        public override bool Equals(object o) => o is Vector3 v && v == this;
        /// <summary>
        /// Every vector hashes to 0 in this stub, unlike Unity, which hashes the components.
        /// </summary>
        public override int GetHashCode() => 0;
        public static float Distance(Vector3 a, Vector3 b) { var d = a - b; return (float)Math.Sqrt(d.x * d.x + d.y * d.y + d.z * d.z); }
        public static Vector3 Lerp(Vector3 a, Vector3 b, float t) => a + (b - a) * t;
        public override string ToString() => $"({x:0.##}, {y:0.##}, {z:0.##})";
    }

    public struct Rect
    {
        public float x, y, width, height;
        public Rect(float x, float y, float w, float h) { this.x = x; this.y = y; width = w; height = h; }
    }

    public struct Color
    {
        public float r, g, b, a;
        public Color(float r, float g, float b, float a = 1) { this.r = r; this.g = g; this.b = b; this.a = a; }
        public static Color white => new Color(1, 1, 1);
    }

    /// <summary>Public fields to and from JSON, handed on to System.Text.Json.</summary>
    public static class JsonUtility
    {
        static readonly System.Text.Json.JsonSerializerOptions options = new System.Text.Json.JsonSerializerOptions { IncludeFields = true };
        public static string ToJson(object obj) => System.Text.Json.JsonSerializer.Serialize(obj, obj.GetType(), options);
        public static T FromJson<T>(string json) => System.Text.Json.JsonSerializer.Deserialize<T>(json, options);
    }

    public static class Mathf
    {
        public const float PI = (float)Math.PI;
        public static float Abs(float v) => Math.Abs(v);
    }

    public static class Random
    {
        static readonly System.Random rng = new System.Random();
        public static int Range(int min, int max) => rng.Next(min, max);
    }

    public enum RuntimePlatform { OSXEditor, OSXPlayer, WindowsPlayer, WindowsEditor, IPhonePlayer, Android, LinuxPlayer }
    public enum KeyCode { None, Escape }
    public enum TextureFormat { RGB24, RGBA32 }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);
        public static void LogWarning(object message) => Console.WriteLine("[warning] " + message);
        public static void LogError(object message) => Console.WriteLine("[error] " + message);
    }

    public static class Time
    {
        public static float deltaTime;
        public static float time;
    }

    /// <summary>Keys pressed and the pointer, as set by the start program's typed commands.</summary>
    public static class Input
    {
        public static Vector3 mousePosition;
        public static string inputString = "";
        internal static readonly HashSet<KeyCode> keysUp = new HashSet<KeyCode>();
        public static bool GetKeyUp(KeyCode key) => keysUp.Contains(key);
        public static void PressKey(KeyCode key) => keysUp.Add(key);
    }

    public static class Screen
    {
        /// <summary>
        /// The size is fixed at 1280 by 720 unless code assigns it, unlike Unity, which reports the
        /// real screen or window.
        /// </summary>
        public static int width = 1280, height = 720;
        public static int sleepTimeout;
    }

    public static class SleepTimeout { public const int NeverSleep = -1; }

    public static class Application
    {
        public static RuntimePlatform platform = RuntimePlatform.LinuxPlayer;
        public static string dataRoot = Environment.GetEnvironmentVariable("GAME_DATA") ?? AppContext.BaseDirectory;
        public static string persistentDataPath = Environment.GetEnvironmentVariable("GAME_PERSISTENT") ?? Path.Combine(AppContext.BaseDirectory, "persistent");
        public static string streamingAssetsPath => Path.Combine(dataRoot, "StreamingAssets");
        public static bool isQuitting;
        public static void Quit() { isQuitting = true; Debug.Log("Application.Quit"); }
    }

    public static class LayerMask
    {
        /// <summary>
        /// Any name but "UI" gives 0 here, unlike Unity, which gives -1 for a name that is not a
        /// defined layer.
        /// </summary>
        public static int NameToLayer(string name) => name == "UI" ? 5 : 0;
    }

    /// <summary>Player prefs kept in a plain key=value file under persistentDataPath.</summary>
    public static class PlayerPrefs
    {
        static Dictionary<string, string> data;
        static string FilePath => Path.Combine(Application.persistentDataPath, "playerprefs.txt");
        static Dictionary<string, string> Data
        {
            get
            {
                if (data == null)
                {
                    data = new Dictionary<string, string>();
                    if (File.Exists(FilePath))
                        foreach (var line in File.ReadAllLines(FilePath))
                        {
                            int i = line.IndexOf('=');
                            if (i > 0) data[line.Substring(0, i)] = line.Substring(i + 1);
                        }
                }
                return data;
            }
        }
        static void Save()
        {
            Directory.CreateDirectory(Application.persistentDataPath);
            File.WriteAllLines(FilePath, Data.Select(kv => kv.Key + "=" + kv.Value));
        }
        public static void Reload() { data = null; }
        public static bool HasKey(string key) => Data.ContainsKey(key);
        public static void DeleteKey(string key) { Data.Remove(key); Save(); }
        public static void SetString(string key, string v) { Data[key] = v; Save(); }
        public static void SetInt(string key, int v) => SetString(key, v.ToString());
        public static void SetFloat(string key, float v) => SetString(key, v.ToString(System.Globalization.CultureInfo.InvariantCulture));
        public static string GetString(string key, string def = "") => Data.TryGetValue(key, out var v) ? v : def;
        public static int GetInt(string key, int def = 0) => Data.TryGetValue(key, out var v) && int.TryParse(v, out var r) ? r : def;
        public static float GetFloat(string key, float def = 0) => Data.TryGetValue(key, out var v) && float.TryParse(v, System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out var r) ? r : def;
    }

    public class Object
    {
        public string name;
        internal bool destroyed;
        public override string ToString() => name;
        public static implicit operator bool(Object o) => !ReferenceEquals(o, null) && !o.destroyed;
        public static bool operator ==(Object a, Object b)
        {
            bool an = ReferenceEquals(a, null) || a.destroyed, bn = ReferenceEquals(b, null) || b.destroyed;
            if (an || bn) return an && bn;
            return ReferenceEquals(a, b);
        }
        public static bool operator !=(Object a, Object b) => !(a == b);
        public override bool Equals(object o) => o is Object ob ? this == ob : (o == null && destroyed);
        public override int GetHashCode() => base.GetHashCode();

        public static void Destroy(Object obj, float t = 0)
        {
            if (obj == null) return;
            // With no delay the object is destroyed at once here, unlike Unity, which always
            // defers destruction until after the current Update loop.
            if (t <= 0) Engine.DestroyNow(obj);
            else Engine.Later(t, () => Engine.DestroyNow(obj));
        }
        public static void DestroyImmediate(Object obj) { if (obj != null) Engine.DestroyNow(obj); }
        public static void DontDestroyOnLoad(Object obj)
        {
            var go = obj as GameObject ?? (obj as Component)?.gameObject;
            if (go != null) go.transform.root.gameObject.keep = true;
        }
        public static T Instantiate<T>(T original) where T : Object => (T)Engine.Clone(original);
        public static Object Instantiate(Object original) => Engine.Clone(original);
        public static T Instantiate<T>(T original, Transform parent) where T : Object
        {
            var c = Instantiate(original);
            (c as GameObject ?? (c as Component)?.gameObject).transform.SetParent(parent);
            return c;
        }
        public static Object FindObjectOfType(Type type) => FindObjectsOfType(type).FirstOrDefault();
        public static Object[] FindObjectsOfType(Type type) =>
            Engine.AllObjects().SelectMany(g => g.components).Where(c => type.IsInstanceOfType(c) && c.gameObject.activeInHierarchy).ToArray();
    }

    public class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool activeSelfField = true;
        internal bool keep;
        internal bool isAsset;
        public string tag = "Untagged";
        public int layer;

        public GameObject() : this("New Game Object") { }
        public GameObject(string name)
        {
            this.name = name;
            var t = new RectTransform();
            t.gameObject = this;
            components.Add(t);
            if (!Engine.building) Engine.roots.Add(this);
        }
        public Transform transform => (Transform)components[0];
        public GameObject gameObject => this;
        public bool activeSelf => activeSelfField;
        public bool activeInHierarchy => activeSelfField && !destroyed && !isAsset && (transform.parent == null ? Engine.roots.Contains(this) : transform.parent.gameObject.activeInHierarchy);

        public void SetActive(bool value)
        {
            if (activeSelfField == value) return;
            activeSelfField = value;
            if (value) Engine.AwakeTree(this);
        }

        public Component AddComponent(Type type)
        {
            var c = (Component)Activator.CreateInstance(type, true);
            c.gameObject = this;
            components.Add(c);
            if (activeInHierarchy) Engine.Awake(c);
            return c;
        }
        public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));
        public Component GetComponent(Type type) => components.FirstOrDefault(c => type.IsInstanceOfType(c) && !c.destroyed);
        public T GetComponent<T>() => (T)(object)GetComponent(typeof(T));
        public T[] GetComponents<T>() => components.OfType<T>().ToArray();
        public T GetComponentInChildren<T>()
        {
            var c = GetComponent<T>();
            if (c != null) return c;
            foreach (var ch in transform.children)
            {
                var r = ch.gameObject.GetComponentInChildren<T>();
                if (r != null) return r;
            }
            return default;
        }

        public static GameObject Find(string name)
        {
            if (name.Contains('/'))
            {
                var parts = name.TrimStart('/').Split(new[] { '/' }, 2);
                var root = Engine.roots.FirstOrDefault(g => g.name == parts[0] && g.activeInHierarchy);
                var t = root?.transform.Find(parts[1]);
                return t != null && t.gameObject.activeInHierarchy ? t.gameObject : null;
            }
            return Engine.AllObjects().FirstOrDefault(g => g.name == name && g.activeInHierarchy);
        }
        public static GameObject FindGameObjectWithTag(string tag) => Engine.AllObjects().FirstOrDefault(g => g.tag == tag && g.activeInHierarchy);
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public string tag { get => gameObject.tag; set => gameObject.tag = value; }
        public new string name { get => gameObject.name; set => gameObject.name = value; }
        public Component GetComponent(Type type) => gameObject.GetComponent(type);
        public T GetComponent<T>() => gameObject.GetComponent<T>();
        public T[] GetComponents<T>() => gameObject.GetComponents<T>();
        public T GetComponentInChildren<T>() => gameObject.GetComponentInChildren<T>();
        /// <summary>Copies the state a prefab holds into a fresh copy; overridden where a component holds more.</summary>
        internal virtual void CopyTo(Component target)
        {
            for (var t = GetType(); t != null && t != typeof(Component); t = t.BaseType)
                foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    if (!typeof(Events.UnityEventBase).IsAssignableFrom(f.FieldType) && (f.IsPublic || t.Assembly == typeof(Component).Assembly))
                        f.SetValue(target, f.GetValue(this));
        }
    }

    public class Behaviour : Component
    {
        public bool enabled = true;
        public bool isActiveAndEnabled => enabled && gameObject.activeInHierarchy;
    }

    public class Coroutine
    {
        internal readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
        internal MonoBehaviour owner;
        internal object waiting;
        internal float waitUntil;
        internal int frame;
        public bool done;
    }

    public class YieldInstruction { }
    public class WaitForSeconds : YieldInstruction
    {
        internal float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }
    public class WaitForEndOfFrame : YieldInstruction { }
    public abstract class CustomYieldInstruction : IEnumerator
    {
        public abstract bool keepWaiting { get; }
        public object Current => null;
        public bool MoveNext() => keepWaiting;
        public void Reset() { }
    }
    public class AsyncOperation : YieldInstruction
    {
        public bool isDone { get; internal set; }
        /// <summary>
        /// Progress here is only 0 or 1, unlike Unity, which reports values in between while the
        /// operation runs.
        /// </summary>
        public float progress => isDone ? 1 : 0;
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool awoken, started;
        public Coroutine StartCoroutine(IEnumerator routine)
        {
            var co = new Coroutine { owner = this };
            co.stack.Push(routine);
            Engine.coroutines.Add(co);
            Engine.StepCoroutine(co);
            return co;
        }
        public void StopCoroutine(Coroutine co) { if (co != null) co.done = true; }
        public void StopAllCoroutines() { foreach (var co in Engine.coroutines) if (co.owner == this) co.done = true; }
        public static void print(object message) => Debug.Log(message);
    }

    public class Transform : Component, IEnumerable
    {
        internal Transform parentField;
        internal readonly List<Transform> children = new List<Transform>();
        public Vector3 localPosition;
        public Vector3 localScale = Vector3.one;
        public Vector3 localEulerAngles;

        public Transform parent { get => parentField; set => SetParent(value); }
        public Transform root => parentField == null ? this : parentField.root;
        public int childCount => children.Count;
        public Transform GetChild(int i) => children[i];
        public int GetSiblingIndex() => parentField == null ? Engine.roots.IndexOf(gameObject) : parentField.children.IndexOf(this);
        public Vector3 position
        {
            // World position here is just the sum of local positions up the chain, with parent
            // rotation and scale ignored, unlike Unity's transform.
            get => parentField == null ? localPosition : parentField.position + localPosition;
            set => localPosition = parentField == null ? value : value - parentField.position;
        }
        public void SetParent(Transform p) => SetParent(p, true);
        public void SetParent(Transform p, bool worldPositionStays)
        {
            var pos = position;
            if (parentField != null) parentField.children.Remove(this);
            else Engine.roots.Remove(gameObject);
            parentField = p;
            if (p != null) p.children.Add(this);
            else if (!gameObject.isAsset) Engine.roots.Add(gameObject);
            if (worldPositionStays) position = pos;
            if (gameObject.activeInHierarchy) Engine.AwakeTree(gameObject);
        }
        public void SetAsLastSibling()
        {
            if (parentField == null) return;
            parentField.children.Remove(this);
            parentField.children.Add(this);
        }
        public Transform Find(string path)
        {
            Transform t = this;
            foreach (var part in path.Split('/'))
            {
                t = t.children.FirstOrDefault(c => c.gameObject.name == part);
                if (t == null) return null;
            }
            return t;
        }
        public IEnumerator GetEnumerator() => children.ToList().GetEnumerator();
        internal override void CopyTo(Component target)
        {
            var t = (Transform)target;
            t.localPosition = localPosition; t.localScale = localScale; t.localEulerAngles = localEulerAngles;
        }
    }

    public class RectTransform : Transform
    {
        public Vector2 sizeDelta;
        public Vector2 anchoredPosition;
        internal override void CopyTo(Component target)
        {
            base.CopyTo(target);
            ((RectTransform)target).sizeDelta = sizeDelta;
        }
    }

    public class Camera : Behaviour { public Rect rect = new Rect(0, 0, 1, 1); }
    public class Canvas : Behaviour { public Camera worldCamera; }

    public class Texture : Object
    {
        public int width, height;
    }
    public class Texture2D : Texture
    {
        public byte[] data = new byte[0];
        public Texture2D(int width, int height) { this.width = width; this.height = height; }
        public Texture2D(int width, int height, TextureFormat format, bool mipmap) : this(width, height) { }
        /// <summary>
        /// No pixels are read here, only a zeroed buffer of width times height times 3 bytes,
        /// unlike Unity, which copies from the active render target.
        /// </summary>
        public void ReadPixels(Rect source, int x, int y) { data = new byte[(int)source.width * (int)source.height * 3]; }
        public void Apply() { }
        /// <summary>
        /// The raw buffer is returned as it stands, not encoded as PNG as Unity does.
        /// </summary>
        public byte[] EncodeToPNG() => data;
        /// <summary>
        /// The bytes are kept undecoded and the size is set to 1 by 1, unlike Unity, which decodes
        /// PNG or JPG data and takes its size.
        /// </summary>
        public bool LoadImage(byte[] bytes) { data = bytes; width = height = 1; return true; }
    }
    public class Sprite : Object
    {
        public Texture2D texture;
        /// <summary>
        /// The rect and pivot are ignored in this stub.
        /// </summary>
        public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot) => new Sprite { texture = texture, name = texture?.name };
    }
    public class TextAsset : Object
    {
        public byte[] bytes = new byte[0];
        public string text => System.Text.Encoding.UTF8.GetString(bytes);
    }
    public class AudioClip : Object
    {
        public float length;
    }
    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public bool loop, mute, playOnAwake;
        public float dopplerLevel = 1;
        public float volume = 1;
        public bool isPlaying;
        /// <summary>
        /// Nothing is heard: playing only sets the flag and logs the clip's name.
        /// </summary>
        public void Play() { isPlaying = clip != null; if (isPlaying) Debug.Log("[audio] play " + clip.name); }
        public void Stop() { isPlaying = false; }
        public void Pause() { isPlaying = false; }
        public void PlayOneShot(AudioClip c) { if (c != null) Debug.Log("[audio] effect " + c.name); }
        /// <summary>
        /// The volume scale is ignored in this stub.
        /// </summary>
        public void PlayOneShot(AudioClip c, float volumeScale) => PlayOneShot(c);
    }

    public class AnimationState { public float speed = 1; }
    public class Animation : Behaviour
    {
        readonly Dictionary<string, AnimationState> states = new Dictionary<string, AnimationState>();
        public AnimationState this[string name] => states.TryGetValue(name, out var s) ? s : states[name] = new AnimationState();
        public bool isPlaying;
        /// <summary>
        /// Play only sets the flag, and nothing shown here clears it again, unlike Unity, where it
        /// ends when the clip finishes.
        /// </summary>
        public bool Play() { isPlaying = true; return true; }
    }

    /// <summary>Loads what the code asks for from the Resources folder of the data files.</summary>
    public static class Resources
    {
        public static Object Load(string path) => Load(path, typeof(Object));
        public static T Load<T>(string path) where T : Object => Load(path, typeof(T)) as T;
        public static Object Load(string path, Type type) => Assets.Load(Path.Combine(Application.dataRoot, "Resources"), path, type);
        /// <summary>
        /// This completes at once and frees nothing, unlike Unity, which unloads unused assets over
        /// time.
        /// </summary>
        public static AsyncOperation UnloadUnusedAssets() => new AsyncOperation { isDone = true };
    }

    /// <summary>A bundle is a zip archive of the same plain files that Resources reads.</summary>
    public class AssetBundle : Object
    {
        internal string folder;
        public static AssetBundle LoadFromFile(string path) => File.Exists(path) ? LoadFromMemory(File.ReadAllBytes(path)) : null;
        public static AssetBundle LoadFromMemory(byte[] bytes)
        {
            var folder = Path.Combine(Path.GetTempPath(), "bundle-" + Guid.NewGuid().ToString("N"));
            using (var zip = new System.IO.Compression.ZipArchive(new MemoryStream(bytes)))
                System.IO.Compression.ZipFileExtensions.ExtractToDirectory(zip, folder);
            return new AssetBundle { folder = folder, name = folder };
        }
        public T LoadAsset<T>(string name) where T : Object => Assets.Load(folder, name, typeof(T)) as T;
        public void Unload(bool unloadAllLoadedObjects) { try { Directory.Delete(folder, true); } catch (IOException) { } }
    }
}

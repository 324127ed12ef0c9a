/*
 * Stand-in for the Unity engine's player loop and scene and asset handling: Engine.Tick runs one
 * frame (Start, Update, coroutines, tweens, timed destroys, a pending scene load), and Assets reads
 * prefabs from plain text files. Prefab file format, one object per line:
 *   path [tag=T] [active=false] [pos=x,y] | Component field=value ... | Component ...
 * Paths begin with the root's name. A field names assets of the same folder, comma separated, when
 * its type is an asset or an array of assets; art and sound are blank placeholders.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text.RegularExpressions;

namespace UnityEngine
{
    public static class Engine
    {
        internal static readonly List<GameObject> roots = new List<GameObject>();
        internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
        static readonly List<(float at, Action act)> timers = new List<(float, Action)>();
        internal static bool building;
        static string pendingScene;
        public static string activeScene = "";
        public static int frameCount;
        /// <summary>Builds the objects of a scene by name; set by the start program.</summary>
        public static Action<string> sceneBuilder;
        public static event Action onTick;

        public static IEnumerable<GameObject> AllObjects()
        {
            var stack = new Stack<GameObject>(roots.AsEnumerable().Reverse());
            while (stack.Count > 0)
            {
                var g = stack.Pop();
                yield return g;
                for (int i = g.transform.children.Count - 1; i >= 0; i--) stack.Push(g.transform.children[i].gameObject);
            }
        }

        static void Call(object target, string method, params object[] args)
        {
            var m = target.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, args.Select(a => a.GetType()).ToArray(), null);
            if (m == null) return;
            var r = m.Invoke(target, args);
            if (r is IEnumerator e && target is MonoBehaviour mb) mb.StartCoroutine(e);
        }

        internal static void Awake(Component c)
        {
            if (c is MonoBehaviour mb && !mb.awoken)
            {
                mb.awoken = true;
                // Awake is invoked here with no OnEnable call after it, unlike Unity, which calls
                // OnEnable right after Awake on an enabled behaviour.
                Call(mb, "Awake");
            }
        }

        internal static void AwakeTree(GameObject go)
        {
            if (!go.activeInHierarchy) return;
            foreach (var c in go.components.ToList()) Awake(c);
            foreach (var ch in go.transform.children.ToList()) AwakeTree(ch.gameObject);
        }

        internal static void Later(float seconds, Action act) => timers.Add((Time.time + seconds, act));

        internal static void DestroyNow(Object obj)
        {
            if (obj.destroyed) return;
            if (obj is GameObject go)
            {
                foreach (var ch in go.transform.children.ToList()) DestroyNow(ch.gameObject);
                foreach (var c in go.components.ToList()) DestroyNow(c);
                go.destroyed = true;
                if (go.transform.parentField != null) go.transform.parentField.children.Remove(go.transform);
                roots.Remove(go);
            }
            else if (obj is Component c)
            {
                c.destroyed = true;
                if (c is MonoBehaviour mb && mb.awoken) Call(mb, "OnDestroy");
            }
            else obj.destroyed = true;
        }

        internal static Object Clone(Object original)
        {
            if (original is Component comp)
            {
                var copy = (GameObject)Clone(comp.gameObject);
                return copy.GetComponent(comp.GetType());
            }
            var src = (GameObject)original;
            building = true;
            GameObject result;
            try { result = CloneTree(src, null); }
            finally { building = false; }
            result.name = src.name + "(Clone)";
            roots.Add(result);
            AwakeTree(result);
            return result;
        }

        static GameObject CloneTree(GameObject src, Transform parent)
        {
            var go = new GameObject(src.name) { tag = src.tag, layer = src.layer, activeSelfField = src.activeSelfField };
            go.isAsset = parent == null;
            src.transform.CopyTo(go.transform);
            if (parent != null) { go.transform.parentField = parent; parent.children.Add(go.transform); }
            foreach (var c in src.components.Skip(1).Where(c => !c.destroyed))
            {
                var n = (Component)Activator.CreateInstance(c.GetType(), true);
                n.gameObject = go;
                go.components.Add(n);
                c.CopyTo(n);
            }
            foreach (var ch in src.transform.children) CloneTree(ch.gameObject, go.transform);
            go.isAsset = false;
            return go;
        }

        internal static void StepCoroutine(Coroutine co)
        {
            if (co.done) return;
            if (co.owner.destroyed || co.owner.gameObject.destroyed || !co.owner.gameObject.activeInHierarchy) { co.done = true; return; }
            if (co.waiting != null)
            {
                if (!Ready(co)) return;
                co.waiting = null;
            }
            co.frame = frameCount;
            while (co.stack.Count > 0)
            {
                var it = co.stack.Peek();
                if (!it.MoveNext()) { co.stack.Pop(); continue; }
                var y = it.Current;
                if (y is IEnumerator nested && !(y is CustomYieldInstruction)) { co.stack.Push(nested); continue; }
                co.waiting = y ?? co;
                if (y is WaitForSeconds w) co.waitUntil = Time.time + w.seconds;
                return;
            }
            co.done = true;
        }

        static bool Ready(Coroutine co)
        {
            switch (co.waiting)
            {
                case WaitForSeconds _: return Time.time >= co.waitUntil;
                case Coroutine c when c != co: return c.done;
                case AsyncOperation op: return op.isDone;
                case CustomYieldInstruction cy: return !cy.keepWaiting;
                default: return co.frame < frameCount;
            }
        }

        /// <summary>
        /// The scene is only recorded here. Tick swaps it after the frame's updates, coroutines,
        /// tweens and timers have run.
        /// </summary>
        public static AsyncOperation LoadScene(string name)
        {
            pendingScene = name;
            // The returned operation reports isDone at once, before the old scene is destroyed or
            // the new one is built. In Unity, LoadSceneAsync gives an operation that becomes done
            // only after the load finishes.
            return new AsyncOperation { isDone = true };
        }

        /// <summary>Runs one frame of dt seconds.</summary>
        public static void Tick(float dt)
        {
            frameCount++;
            Time.deltaTime = dt;
            Time.time += dt;
            var behaviours = AllObjects().Where(g => g.activeInHierarchy).SelectMany(g => g.components).OfType<MonoBehaviour>().ToList();
            foreach (var mb in behaviours)
                if (!mb.destroyed && mb.enabled && !mb.started && mb.gameObject.activeInHierarchy) { mb.started = true; Call(mb, "Start"); }
            foreach (var mb in behaviours)
                if (!mb.destroyed && mb.enabled && mb.started && mb.gameObject.activeInHierarchy) Call(mb, "Update");
            foreach (var co in coroutines.ToList()) if (co.frame < frameCount) StepCoroutine(co);
            coroutines.RemoveAll(c => c.done);
            DG.Tweening.DOTween.Step(dt);
            foreach (var t in timers.Where(t => t.at <= Time.time).ToList()) { timers.Remove(t); t.act(); }
            onTick?.Invoke();
            Input.keysUp.Clear();
            if (pendingScene != null)
            {
                var name = pendingScene;
                pendingScene = null;
                foreach (var g in roots.Where(g => !g.keep).ToList()) DestroyNow(g);
                activeScene = name;
                sceneBuilder?.Invoke(name);
            }
        }
    }

    /// <summary>Reads the plain data files that stand for prefabs, text assets, art and sound.</summary>
    public static class Assets
    {
        static readonly Dictionary<string, Object> cache = new Dictionary<string, Object>();

        public static Object Load(string folder, string name, Type type)
        {
            string key = folder + "|" + name + "|" + type.Name;
            if (cache.TryGetValue(key, out var hit) && hit) return hit;
            string baseName = Path.GetFileName(name);
            Object result = null;
            // A Sprite, Texture, Texture2D or AudioClip is made for any name, whether or not a
            // file exists. Unity's Resources.Load returns null when nothing is at the path.
            if (type == typeof(Sprite) || type == typeof(Texture) || type == typeof(Texture2D))
                result = type == typeof(Sprite) ? new Sprite { name = baseName } : new Texture2D(1, 1) { name = baseName };
            else if (type == typeof(AudioClip))
                result = new AudioClip { name = baseName };
            else if (type == typeof(TextAsset))
            {
                var file = new[] { ".txt", ".bytes", ".json" }.Select(e => Path.Combine(folder, name + e)).FirstOrDefault(File.Exists);
                if (file != null) result = new TextAsset { name = baseName, bytes = File.ReadAllBytes(file) };
            }
            else if (File.Exists(Path.Combine(folder, name + ".prefab")))
            {
                var go = LoadPrefab(folder, Path.Combine(folder, name + ".prefab"));
                result = typeof(Component).IsAssignableFrom(type) ? (Object)go.GetComponent(type) : go;
            }
            if (result != null) cache[key] = result;
            return result;
        }

        static Type FindType(string name) =>
            AppDomain.CurrentDomain.GetAssemblies().Select(a => a.GetTypes().FirstOrDefault(t => t.Name == name && typeof(Component).IsAssignableFrom(t))).FirstOrDefault(t => t != null)
            ?? throw new InvalidDataException("unknown component " + name);

        static readonly Regex pair = new Regex("(\\w+)=(\"[^\"]*\"|\\S+)");

        static GameObject LoadPrefab(string folder, string file)
        {
            GameObject root = null;
            foreach (var raw in File.ReadAllLines(file))
            {
                var line = raw.Trim();
                if (line == "" || line.StartsWith("#")) continue;
                var parts = line.Split('|');
                var head = Regex.Split(parts[0].Trim(), @"\s+(?=\w+=)");
                head = new[] { head[0], string.Join(" ", head.Skip(1)) };
                var path = head[0].Split('/');
                GameObject go;
                if (root == null)
                {
                    go = root = new GameObject(path[0]);
                    Engine.roots.Remove(go);
                    go.isAsset = true;
                }
                else
                {
                    var parent = path.Length == 2 ? root.transform : root.transform.Find(string.Join("/", path.Skip(1).Take(path.Length - 2)));
                    go = new GameObject(path[path.Length - 1]);
                    go.transform.SetParent(parent ?? throw new InvalidDataException(file + ": no parent for " + head[0]), false);
                }
                foreach (Match m in pair.Matches(head.Length > 1 ? head[1] : ""))
                {
                    var v = m.Groups[2].Value.Trim('"');
                    if (m.Groups[1].Value == "tag") go.tag = v;
                    else if (m.Groups[1].Value == "active") go.activeSelfField = v != "false";
                    else if (m.Groups[1].Value == "pos") { var xy = v.Split(','); go.transform.localPosition = new Vector3(float.Parse(xy[0]), float.Parse(xy[1]), 0); }
                }
                foreach (var part in parts.Skip(1))
                {
                    var words = part.Trim().Split(new[] { ' ' }, 2);
                    var type = FindType(words[0]);
                    var c = go.GetComponent(type) ?? go.AddComponent(type);
                    foreach (Match m in pair.Matches(words.Length > 1 ? words[1] : ""))
                        SetField(folder, c, m.Groups[1].Value, m.Groups[2].Value.Trim('"'));
                }
            }
            return root;
        }

        static void SetField(string folder, Component c, string field, string value)
        {
            var f = c.GetType().GetField(field, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            var p = f == null ? c.GetType().GetProperty(field) : null;
            var t = f?.FieldType ?? p?.PropertyType ?? throw new InvalidDataException(c.GetType().Name + " has no " + field);
            object v;
            if (t.IsArray && typeof(Object).IsAssignableFrom(t.GetElementType()))
            {
                var names = value.Split(',');
                var arr = Array.CreateInstance(t.GetElementType(), names.Length);
                for (int i = 0; i < names.Length; i++) arr.SetValue(Load(folder, names[i], t.GetElementType()), i);
                v = arr;
            }
            else if (typeof(Object).IsAssignableFrom(t)) v = Load(folder, value, t);
            else v = Convert.ChangeType(value.Replace("\\n", "\n"), t, System.Globalization.CultureInfo.InvariantCulture);
            if (f != null) f.SetValue(c, v); else p.SetValue(c, v);
        }
    }
}

namespace UnityEngine.SceneManagement
{
    public struct Scene { public string name; }
    public static class SceneManager
    {
        public static Scene GetActiveScene() => new Scene { name = Engine.activeScene };
        public static AsyncOperation LoadSceneAsync(string name) => Engine.LoadScene(name);
        public static void LoadScene(string name) => Engine.LoadScene(name);
    }
}

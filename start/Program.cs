/*
 * The start: does the engine's part and no more. It reads settings.json, builds the objects of the
 * scenes that the code finds (Canvas holding SceneStart, GameLoading/LoadingInfo, GameLoading/Slider,
 * AnimStart, Main Camera, the DebugCanvas, and the object holding the Java-bridge, voice and debug
 * components), runs frames and reads typed commands from standard input:
 *   print | click PATH | type PATH TEXT | toggle PATH | drag PATH DX DY | back | wait SECONDS
 *   send OBJECT METHOD [ARG...] (a message from the native side, as the engine delivers it, or a
 *                               call of a component's method; several words are several arguments)
 *   quit
 * PATH is the object's path from its root, as print shows it; a board cell is also named by
 * its hang and lie, "X,Y", as the board grid that print shows.
 */
using System;
using System.Collections.Concurrent;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Threading;
using LitJson;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public static class Program
{
    public const float FrameTime = 1f / 30f;

    public static void Main(string[] args)
    {
        Console.OutputEncoding = Encoding.UTF8;
        Setup(args.Contains("--remote"));
        var lines = new BlockingCollection<string>();
        new Thread(() => { string l; while ((l = Console.ReadLine()) != null) lines.Add(l); lines.CompleteAdding(); }) { IsBackground = true }.Start();
        while (!Application.isQuitting)
        {
            if (lines.TryTake(out var line))
            {
                if (line.Trim() == "quit") break;
                Console.WriteLine("> " + line);
                try { Console.Write(Execute(line)); }
                catch (Exception e) { Console.WriteLine("command failed: " + e.Message); }
            }
            else if (lines.IsCompleted) break;
            Frame();
            Thread.Sleep((int)(FrameTime * 1000));
        }
    }

    /// <summary>Applies the settings and builds the first scene.</summary>
    public static void Setup(bool remote)
    {
        var settings = JsonMapper.ToObject(File.ReadAllText(Path.Combine(Application.dataRoot, "settings.json")));
        AppStart.gameServerHost = (string)settings["gameServerHost"];
        AppStart.gameServerPort = (int)settings["gameServerPort"];
        AppStart.updateServerHost = (string)settings["updateServerHost"];
        AppStart.isLocal = (bool)settings["isLocal"] && !remote;
        AppStart.isDebugLog = (bool)settings["isDebugLog"];
        Application.platform = Enum.Parse<RuntimePlatform>((string)settings["platform"]);
        Directory.CreateDirectory(Application.persistentDataPath);
        Engine.sceneBuilder = BuildScene;
        Engine.LoadScene("SceneInit");
    }

    static void Frame()
    {
        try { Engine.Tick(FrameTime); }
        catch (Exception e) { Console.WriteLine("[exception] " + (e is TargetInvocationException t ? t.InnerException : e)); }
    }

    /// <summary>The objects of the engine scenes that the code looks for.</summary>
    static void BuildScene(string name)
    {
        if (GameObject.Find("Main Camera") == null)
        {
            var cam = new GameObject("Main Camera");
            cam.AddComponent<Camera>();
            UnityEngine.Object.DontDestroyOnLoad(cam);
            UnityEngine.Object.Instantiate(Resources.Load("DebugCanvas")).name = "DebugCanvas";
            var global = new GameObject("Native");
            UnityEngine.Object.DontDestroyOnLoad(global);
            global.AddComponent<LoginByWeChat>();
            global.AddComponent<GVoiceDemo>();
            global.AddComponent<AppDebug>();
        }
        var canvas = new GameObject("Canvas");
        canvas.AddComponent<Canvas>();
        var loading = new GameObject("GameLoading");
        loading.transform.SetParent(canvas.transform);
        if (name == "SceneInit")
        {
            new GameObject("LoadingInfo").AddComponent<Text>().transform.SetParent(loading.transform);
            new GameObject("Slider").AddComponent<Slider>().transform.SetParent(loading.transform);
            var anim = new GameObject("AnimStart");
            anim.transform.SetParent(canvas.transform);
            anim.SetActive(false);
        }
        else
        {
            loading.SetActive(false);
        }
        canvas.AddComponent<SceneStart>();
    }

    static GameObject Need(string path) => GameObject.Find(path) ?? throw new ArgumentException("no active object " + path);

    /// <summary>Runs one typed command and returns what it prints.</summary>
    public static string Execute(string line)
    {
        var words = line.Trim().Split(' ', StringSplitOptions.RemoveEmptyEntries);
        if (words.Length == 0) return "";
        switch (words[0])
        {
            case "print": return Screen();
            case "click":
                {
                    var go = Need(words[1]);
                    var toggle = go.GetComponent<Toggle>();
                    if (toggle != null) toggle.isOn = !toggle.isOn;
                    else if (go.GetComponent<Button>() is var b && b.enabled && b.interactable) b.onClick.Invoke();
                    else return "not clickable\n";
                    return "";
                }
            case "toggle": Need(words[1]).GetComponent<Toggle>().isOn ^= true; return "";
            case "type":
                Need(words[1]).GetComponent<InputField>().text = string.Join(" ", words.Skip(2));
                return "";
            case "drag":
                {
                    var cell = words[1].Contains(',') ? Cells().FirstOrDefault(c => $"{Cell(c, "GetHang")},{Cell(c, "GetLie")}" == words[1]) : null;
                    var trigger = (cell != null ? cell.gameObject : Need(words[1])).GetComponent<EventTrigger>();
                    Input.mousePosition = Vector3.zero;
                    trigger.OnPointerDown(new PointerEventData(null));
                    Input.mousePosition = new Vector3(float.Parse(words[2]), float.Parse(words[3]), 0);
                    trigger.OnPointerUp(new PointerEventData(null));
                    return "";
                }
            case "back": Input.PressKey(KeyCode.Escape); return "";
            case "wait": RunFor(float.Parse(words[1], System.Globalization.CultureInfo.InvariantCulture)); return "";
            case "send":
                {
                    var go = Need(words[1]);
                    var arg = string.Join(" ", words.Skip(3));
                    foreach (var c in go.GetComponents<MonoBehaviour>())
                    {
                        var m = c.GetType().GetMethod(words[2], BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
                        if (m == null) continue;
                        var ps = m.GetParameters();
                        m.Invoke(c, ps.Select((p, i) => Convert.ChangeType(ps.Length == 1 ? arg : words[3 + i], p.ParameterType)).ToArray());
                        return "";
                    }
                    return "no method " + words[2] + " on " + words[1] + "\n";
                }
            default: return "unknown command " + words[0] + "\n";
        }
    }

    /// <summary>Runs frames for the given seconds of game time, in step with the clock.</summary>
    public static void RunFor(float seconds)
    {
        for (float t = 0; t < seconds; t += FrameTime)
        {
            Frame();
            Thread.Sleep((int)(FrameTime * 1000));
        }
    }

    /// <summary>Active objects by path, with their texts and control states.</summary>
    public static string Screen()
    {
        var sb = new StringBuilder();
        foreach (var root in Engine.AllObjects().Where(g => g.transform.parent == null && g.activeInHierarchy).ToList())
            Describe(root.transform, root.name, sb);
        return sb.ToString();
    }

    static void Describe(Transform t, string path, StringBuilder sb)
    {
        var parts = new StringBuilder();
        var text = t.GetComponent<Text>();
        if (text != null && text.text != "") parts.Append(" \"" + text.text.Replace("\n", "\\n") + "\"");
        var button = t.GetComponent<Button>();
        if (button != null) parts.Append(button.enabled && button.interactable ? " [button]" : " [button off]");
        if (t.localPosition != Vector3.zero) parts.Append($" @{t.localPosition.x:0},{t.localPosition.y:0}");
        var tog = t.GetComponent<Toggle>();
        if (tog != null) parts.Append(tog.isOn ? " [on]" : " [off]");
        var slider = t.GetComponent<Slider>();
        if (slider != null) parts.Append($" [{slider.value:0.##}]");
        if (t.GetComponent<InputField>() != null) parts.Append(" [input]");
        if (t.GetComponent<EventTrigger>() != null) parts.Append(" [drag]");
        bool isCell = t.parent != null && (t.parent.name == "panelGameInit" || t.parent.name == "panelCurrent");
        if (t.GetComponents<MonoBehaviour>().Any(c => c.GetType().Name == "GeZi")) return;
        if (!isCell) sb.Append(path).Append(parts).Append('\n');
        if (t.name == "PanelGame") sb.Append(BoardGrid());
        foreach (Transform child in t)
            if (child.gameObject.activeSelf) Describe(child, path + "/" + child.name, sb);
    }

    static MonoBehaviour[] Cells() => Engine.AllObjects().Where(g => g.activeInHierarchy)
        .SelectMany(g => g.GetComponents<MonoBehaviour>()).Where(c => c.GetType().Name == "GeZi").ToArray();

    static object Cell(MonoBehaviour cell, string member) =>
        cell.GetType().GetProperty(member)?.GetValue(cell) ?? cell.GetType().GetField(member).GetValue(cell);

    /// <summary>The board's tile types by hang (across) and lie (up, lie 6 on top); "." is a hidden tile,
    /// "*" a tile still moving or scaling to its place.</summary>
    static string BoardGrid()
    {
        var grid = new char[7, 7];
        foreach (var c in Cells())
            grid[(int)Cell(c, "GetHang"), (int)Cell(c, "GetLie")] = !(bool)Cell(c, "isShow") ? '.'
                : c.transform.position != (Vector3)Cell(c, "GetPosInit") || c.transform.localScale != Vector3.one ? '*'
                : (char)('0' + (int)Cell(c, "GetType"));
        var sb = new StringBuilder();
        for (int y = 6; y >= 0; y--)
        {
            sb.Append("  lie ").Append(y).Append(" |");
            for (int x = 0; x < 7; x++) sb.Append(' ').Append(grid[x, y] == 0 ? ' ' : grid[x, y]);
            sb.Append('\n');
        }
        return sb.Append("          hang 0..6\n").ToString();
    }
}

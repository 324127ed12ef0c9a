/*
 * Sends each message to the Unity console and, when AppStart.isDebugLog is true, also appends it
 * to the debug panel text. Warnings, errors and network messages are wrapped in yellow, red or
 * orange rich-text colour tags. Each logging call first runs Init so the panel exists and its Text
 * is taken.
 */
using System.Collections.Generic;

public class DebugLog
{
    static UnityEngine.UI.Text text = null;

    public static void Init()
    {
        AppDebug.Init();
        text = AppDebug.DebugText;
    }

    public static void Log(string msg)
    {
        UnityEngine.Debug.Log(msg);
        if (AppStart.isDebugLog == false)
            return;
        Init();
        msg += "\n";
        AddMessage(msg);
    }

    public static void LogWarning(string msg)
    {
        UnityEngine.Debug.LogWarning(msg);
        if (AppStart.isDebugLog == false)
            return;
        Init();
        msg = "<color=yellow>" + msg + "</color>\n";
        AddMessage(msg);
    }

    public static void LogError(string msg)
    {
        UnityEngine.Debug.LogError(msg);
        if (AppStart.isDebugLog == false)
            return;
        Init();
        msg = "<color=red>" + msg + "</color>\n";
        AddMessage(msg);
    }

    public static void LogNet(string msg)
    {
        UnityEngine.Debug.Log(msg);
        if (AppStart.isDebugLog == false)
            return;
        Init();
        msg = "<color=orange>" + msg + "</color>\n";
        AddMessage(msg);
    }

    public static void AddMessage(string msg)
    {
        if (text != null)
        {
            // Once the text reaches 10000 characters it is emptied before the new message is
            // added; at 10005 characters, the next message starts fresh text.
            if (text.text.Length >= 10000)
            {
                text.text = "";
            }
            text.text += msg;
            AppDebug.DebugBar.value = 0;
        }
    }

    public static void ClearMessage()
    {
        if (text != null)
        {
            text.text = "";
        }
    }

    /// <summary>
    /// Writes the length and the items separated by commas. The trailing comma is removed only when
    /// there was at least one item, so an empty array gives empty brackets and a null array gives "
    /// NULL".
    /// </summary>
    public static string ToString<T>(T[] array)
    {
        if (array == null)
            return " NULL";
        string str = "长度:" + array.Length + "  内容[";
        foreach (object value in array)
        {
            str = str + value + ",";
        }
        if (array.Length > 0)
            str = str.Remove(str.Length - 1);
        str += "]";
        return str;
    }
}

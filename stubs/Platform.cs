/*
 * Stand-in for the engine's web requests (UnityEngine.Networking.UnityWebRequest and WWW, for file
 * and http URLs, run on a worker thread and polled by the frame loop), its Java bridge
 * (AndroidJavaClass/AndroidJavaObject, which record every call in AndroidJavaObject.calls) and
 * ScreenCapture (writes a blank image file).
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Net.Http;
using System.Threading.Tasks;

namespace UnityEngine.Networking
{
    public class DownloadHandler
    {
        public byte[] data;
        public string text => data == null ? null : System.Text.Encoding.UTF8.GetString(data);
    }

    public class UnityWebRequestAsyncOperation : AsyncOperation
    {
        internal UnityWebRequest request;
        public UnityWebRequestAsyncOperation() { }
    }

    public class UnityWebRequest : IDisposable
    {
        static readonly HttpClient http = new HttpClient();
        public string url;
        public int timeout;
        public DownloadHandler downloadHandler = new DownloadHandler();
        public string error;
        public long responseCode;
        public bool isHttpError, isNetworkError;
        Task task;
        public bool isDone => task != null && task.IsCompleted;
        /// <summary>
        /// Progress is only ever 0 or 1 in this stub, whereas Unity reports fractional progress
        /// while the body downloads.
        /// </summary>
        public float downloadProgress => isDone ? 1 : 0;

        public static UnityWebRequest Get(string url) => new UnityWebRequest { url = url };

        public UnityWebRequestAsyncOperation SendWebRequest()
        {
            var op = new UnityWebRequestAsyncOperation { request = this };
            task = Task.Run(async () =>
            {
                try
                {
                    if (url.StartsWith("http://") || url.StartsWith("https://"))
                    {
                        // A timeout of 0 or less falls back to 60 seconds here, unlike Unity,
                        // where a timeout of 0 means no timeout.
                        using var cts = new System.Threading.CancellationTokenSource(TimeSpan.FromSeconds(timeout > 0 ? timeout : 60));
                        var resp = await http.GetAsync(url, cts.Token);
                        responseCode = (long)resp.StatusCode;
                        downloadHandler.data = await resp.Content.ReadAsByteArrayAsync();
                        if (!resp.IsSuccessStatusCode) { isHttpError = true; error = "HTTP/1.1 " + responseCode; }
                    }
                    else
                    {
                        var path = url.StartsWith("file://") ? new Uri(url).LocalPath : url;
                        downloadHandler.data = File.ReadAllBytes(path);
                        responseCode = 200;
                    }
                }
                catch (Exception ex)
                {
                    isNetworkError = true;
                    error = ex.GetBaseException().Message;
                }
                op.isDone = true;
            });
            return op;
        }

        public void Dispose() { }
    }
}

namespace UnityEngine
{
    using UnityEngine.Networking;

    public class WWW : CustomYieldInstruction, IDisposable
    {
        readonly UnityWebRequest request;
        public WWW(string url) { request = UnityWebRequest.Get(url); request.SendWebRequest(); }
        public override bool keepWaiting => !request.isDone;
        public bool isDone => request.isDone;
        public string error => request.error;
        public byte[] bytes => request.downloadHandler.data ?? new byte[0];
        public string text => request.downloadHandler.text;
        public Texture2D texture
        {
            get
            {
                var t = new Texture2D(1, 1) { name = Path.GetFileName(request.url) };
                t.LoadImage(bytes);
                return t;
            }
        }
        public void Dispose() { }
    }

    public static class ScreenCapture
    {
        public static void CaptureScreenshot(string filename)
        {
            var path = Path.IsPathRooted(filename) ? filename : Path.Combine(Application.persistentDataPath, filename);
            Directory.CreateDirectory(Path.GetDirectoryName(path));
            // The file is left empty (zero bytes), unlike Unity, which writes a PNG of the
            // rendered frame.
            File.WriteAllBytes(path, new byte[0]);
        }
    }

    /// <summary>Records each call made across the Java bridge; nothing runs on the Java side.</summary>
    public class AndroidJavaObject : IDisposable
    {
        public static readonly List<string> calls = new List<string>();
        public readonly string className;
        public AndroidJavaObject(string className, params object[] args) { this.className = className; Record("new", args); }
        protected void Record(string method, object[] args)
        {
            var line = className + "." + method + "(" + string.Join(", ", args ?? new object[0]) + ")";
            lock (calls) calls.Add(line);
            Debug.Log("[java] " + line);
        }
        public void Call(string method, params object[] args) => Record(method, args);
        public T Call<T>(string method, params object[] args) { Record(method, args); return default; }
        public void CallStatic(string method, params object[] args) => Record(method, args);
        public T CallStatic<T>(string method, params object[] args) { Record(method, args); return default; }
        public T GetStatic<T>(string field)
        {
            Record("get " + field, null);
            return typeof(T) == typeof(AndroidJavaObject) ? (T)(object)new AndroidJavaObject(className + "." + field) : default;
        }
        public void Dispose() { }
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass(string className) : base(className) { }
    }
}

/*
 * Boots an ILRuntime interpreter domain from a hot-fix assembly and then hands control to it.
 * Start shows a splash animation, and AppBegin waits, creates the domain and calls CheckUpdate.
 * CheckUpdate either loads the bundled assembly directly or first runs DllUpdate, which fetches a
 * remote version number and downloads a new assembly to persistent storage when that number
 * differs from the stored one. DllLoad unpacks the assembly from an AssetBundle and loads it with
 * or without debug symbols. On the first pass it registers method redirections, cross-binding
 * adaptors and delegate shapes, then calls the interpreted SceneInit.InitScene. The loading label
 * and slider under the "Canvas" object report each stage.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;
using System.IO;
using UnityEngine.UI;
using UnityEngine.Networking;
using ILRuntime.Runtime.Enviorment;
using ILRuntime.Runtime.Intepreter;
using ILRuntime.Runtime.Stack;
using ILRuntime.CLR.TypeSystem;
using ILRuntime.CLR.Method;
using DG.Tweening;

/// <summary>
/// Persistent bootstrapper component; the static instance field becomes its handle once Start has
/// run, and DllLoad calls OnSceneStart through that handle.
/// </summary>
public class AppStart : MonoBehaviour
{
    public bool QieHuanDengLu = false;
    //釋放目標
    private enum ReleaseTarget
    {
        RELEASE_TARGET_ONLINE = 1,  //线上
        RELEASE_TARGET_PRE = 2,  //预发布 
        RELEASE_TARGET_COUNT = 3
    };
    /// <summary>
    /// Chooses the remote folder that DllUpdate reads from; any value other than the first two
    /// leaves the URL prefix empty.
    /// </summary>
    private ReleaseTarget iReleaseTarget = ReleaseTarget.RELEASE_TARGET_ONLINE;

    public enum ClientAppId
    {
        CLIENT_APP_ID_NONE = 0,  //操作大师
        CLIENT_SANXIAO = 1,  //三消

        CLIENT_APP_ID_COUNT
    };

    public static ClientAppId clientAppId = ClientAppId.CLIENT_SANXIAO;   //客户端appid

    /// <summary>
    /// Assigned in Start rather than Awake, so it stays null until this component's Start has run.
    /// </summary>
    public static AppStart instance;
    public static string currVersion = "1.0.0.1";       //当前脚本版本号
    /// <summary>
    /// When true, CheckUpdate skips the download step, and DllLoad reads from StreamingAssets and
    /// also tries to read the PDB stored there.
    /// </summary>
    public static bool isLocal = true;      //是否本地打包（加载streamingasset下内容）
    /// <summary>
    /// When true, DllLoad loads the assembly without a symbol stream, even if a PDB was read.
    /// </summary>
    public static bool isRelease = false;      //是否release（加载release的编译dll）
    /// <summary>
    /// Also decides whether Start shows the debug dialog and whether DllLoad opens the
    /// interpreter's debug service.
    /// </summary>
    public static bool isDebugLog = false;      //是否打印debug log
    public static string gameServerHost = "203.0.113.10";     //游戏服务器地址，启动时由设置覆盖
    public static int gameServerPort = 10501;
    public static string updateServerHost = "http://update.gameserver.example";     //更新服务器地址，启动时由设置覆盖

    /// <summary>
    /// Created once in AppBegin; every Invoke and registration in this class goes through it, so
    /// AndroidLogin and OnSceneStart need DllLoad to have loaded the assembly first.
    /// </summary>
    public ILRuntime.Runtime.Enviorment.AppDomain myAppDomain;
    public GameObject stGameObject;
    Text txtLoadingInfo;
    Slider sliderLoadingInfo;
    /// <summary>
    /// Both streams stay open for the life of the component and are closed only in OnDestroy.
    /// </summary>
    System.IO.MemoryStream streamDll;
    System.IO.MemoryStream streamPDB;
    /// <summary>
    /// Set after the first successful DllLoad so that a later load skips InitializeILRuntime.
    /// </summary>
    bool isStart = false;

    void Awake()
    {

    }

    void Start()
    {
        instance = this;
        // Keeps the bootstrapper and its domain alive across scene loads.
        DontDestroyOnLoad(gameObject);
        GameObject goDC = GameObject.FindGameObjectWithTag("DebugCanvas");
        txtLoadingInfo = GameObject.Find("Canvas").transform.Find("GameLoading/LoadingInfo").GetComponent<Text>();
        sliderLoadingInfo = GameObject.Find("Canvas").transform.Find("GameLoading/Slider").GetComponent<Slider>();
        sliderLoadingInfo.gameObject.SetActive(false);
        // The dialog is looked up under the object tagged DebugCanvas and switched on only for
        // debug logging.
        if(isDebugLog)
        {
            GameObject go = goDC.transform.Find("dlg_debug").gameObject;
            if(null != go)
            {
				go.gameObject.SetActive(true);
            }
        }
        
        DebugLog.Log("App Start");
        GameObject.Find("Canvas").transform.Find("AnimStart").gameObject.SetActive(true);
        // The rest of the start-up runs as a coroutine so the start animation keeps playing
        // meanwhile.
        StartCoroutine(AppBegin());
    }

    void Update()
    {
		
    }

    /// <summary>
    /// Releases the assembly and symbol streams opened by DllLoad; setting them to null makes a
    /// second call do nothing.
    /// </summary>
    void OnDestroy()
    {
        Debug.Log("App Destroy");
        if(null != streamDll)
        {
            streamDll.Close();
        }
        if(null != streamPDB)
        {
            streamPDB.Close();
        }
        streamDll = null;
        streamPDB = null;
    }

    IEnumerator AppBegin()
    {
        // The 1.5 second wait keeps the start animation on screen before it is hidden.
        yield return new WaitForSeconds(1.5f);

        GameObject.Find("Canvas").transform.Find("AnimStart").gameObject.SetActive(false);
        // The domain is created before any load; every later load and Invoke in this class uses
        // this one instance.
        myAppDomain = new ILRuntime.Runtime.Enviorment.AppDomain();
        CheckUpdate();
    }

    public void CheckUpdate()
    {
        // Looks the label up again instead of relying on the reference found in Start.
        txtLoadingInfo = GameObject.Find("Canvas").transform.Find("GameLoading/LoadingInfo").GetComponent<Text>();
        if (!isLocal)
        {
            StartCoroutine(DllUpdate());
        }
        else
        {
            StartCoroutine(DllLoad());
        }
    }

    public void AndroidLogin(Hashtable table)
    {
        // Calls the static LoginWeChat method of the interpreted SceneInit type; the null is the
        // instance argument because no object is needed for a static call.
        myAppDomain.Invoke("SceneInit", "LoginWeChat", null, new object[]{table});
    }

    //脚本更新
    IEnumerator DllUpdate()
    {
        DebugLog.Log("正在检查脚本更新，请稍等...");
        txtLoadingInfo.text = "正在检查脚本更新，请稍等...";
        sliderLoadingInfo.gameObject.SetActive(true);
        sliderLoadingInfo.value = 0;

        // The base URL is a folder under updateServerHost chosen by iReleaseTarget; the version
        // file and assembly names are appended to it.
        string serverurl = "";
        string dllVersionFileName = "/dll_version.txt";
        string dllFileName = "/hotfixproject.bytes";
        if (iReleaseTarget == ReleaseTarget.RELEASE_TARGET_ONLINE)
        {
            serverurl = updateServerHost + "/update_dll_demo/dll/android";
        }
        else if (iReleaseTarget == ReleaseTarget.RELEASE_TARGET_PRE)
        {
            serverurl = updateServerHost + "/update_dll_demo_pre/dll/android";
        }

        // The remote value is replaced by the parsed server text; the local one is replaced only
        // when a version file exists.
        int dllVersionRemote = 0;
        int dllVersionLocal = -1;
        byte[] dllversion = null;

        // The current time is appended as a query string so each request URL differs, which stops
        // a cache from returning an older version file.
        UnityWebRequest webClient = UnityWebRequest.Get(serverurl + dllVersionFileName + "?" + DateTime.Now);
        webClient.timeout = 5;
        webClient.SendWebRequest();
        bool isDone = false;
        // Each frame updates the slider and then checks the request; on an error it waits 2
        // seconds and sends a new request, with no retry limit, so the coroutine stays here until
        // the server answers successfully.
        while (!isDone)
        {
            sliderLoadingInfo.value = webClient.downloadProgress;
            // Waits one frame, like yield return null, between progress updates.
            yield return 0;

            if (webClient.isDone)
            {
                if (webClient.isHttpError || webClient.isNetworkError)
                {
                    DebugLog.LogError("检查脚本更新失败: " + webClient.error);
                    txtLoadingInfo.text = "检查脚本更新失败: " + webClient.error;
                    webClient.Dispose();

                    yield return new WaitForSeconds(2.0f);

                    DebugLog.LogError("检查脚本更新失败，重试中...");
                    txtLoadingInfo.text = "检查脚本更新失败，重试中...";
                    webClient = UnityWebRequest.Get(serverurl + dllVersionFileName + "?" + DateTime.Now);
                    webClient.timeout = 5;
                    webClient.SendWebRequest();
                }
                else
                {
                    sliderLoadingInfo.value = 1;
                    isDone = true;
                    // The raw bytes are kept so they can be written back unchanged as the local
                    // version file, while the text is parsed as the number to compare; text that
                    // is not a whole number makes int.Parse throw and ends the coroutine.
                    dllversion = webClient.downloadHandler.data;
                    dllVersionRemote = int.Parse(webClient.downloadHandler.text);
                    DebugLog.Log("目标版本号：" + dllVersionRemote);
                    txtLoadingInfo.text = "检查脚本更新成功，请稍等...";
                    webClient.Dispose();
                    webClient = null;
                }
            }
        }

        // A download happens when no local version file exists or when the numbers differ in
        // either direction, e.g. local 7 against remote 5 still downloads, so a lower remote
        // number also replaces the local copy.
        bool needDownload = false;
        string dllVersionPath = Application.persistentDataPath + dllVersionFileName;
        if (File.Exists(dllVersionPath))
        {
            using (StreamReader sr = new StreamReader(dllVersionPath))
            {
                dllVersionLocal = int.Parse(sr.ReadToEnd());
                DebugLog.Log("本地版本号：" + dllVersionLocal);
            }
            if (dllVersionLocal != dllVersionRemote)
            {
                needDownload = true;
            }
        }
        else
        {
            needDownload = true;
        }

        if (needDownload)
        {
            DebugLog.Log("正在更新脚本，请稍等...");
            txtLoadingInfo.text = "正在更新脚本，请稍等...";
            sliderLoadingInfo.gameObject.SetActive(true);
            sliderLoadingInfo.value = 0;
            // The assembly request gets 10 seconds instead of the 5 used for the version file, and
            // it is retried in the same endless 2 second loop.
            webClient = UnityWebRequest.Get(serverurl + dllFileName + "?" + DateTime.Now);
            webClient.timeout = 10;
            webClient.SendWebRequest();
            isDone = false;
            while (!isDone)
            {
                sliderLoadingInfo.value = webClient.downloadProgress;
                yield return 0;
                if (webClient.isDone)
                {
                    if (webClient.isHttpError || webClient.isNetworkError)
                    {
                        DebugLog.LogError("脚本更新失败: " + webClient.error);
                        txtLoadingInfo.text = "脚本更新失败: " + webClient.error;
                        webClient.Dispose();

                        yield return new WaitForSeconds(2.0f);

                        DebugLog.LogError("脚本更新失败，重试中...");
                        txtLoadingInfo.text = "脚本更新失败，重试中...";
                        webClient = UnityWebRequest.Get(serverurl + dllFileName + "?" + DateTime.Now);
                        webClient.timeout = 10;
                        webClient.SendWebRequest();
                    }
                    else
                    {
                        sliderLoadingInfo.value = 1;
                        isDone = true;
                        byte[] dll = webClient.downloadHandler.data;
                        // The code goes first: a version file written only after it keeps a failed
                        // write from matching the remote version and skipping the next download.
                        File.WriteAllBytes(Application.persistentDataPath + dllFileName, dll);
                        File.WriteAllBytes(dllVersionPath, dllversion);
                        DebugLog.Log("脚本更新成功，请稍等...");
                        txtLoadingInfo.text = "脚本更新成功，请稍等...";
                        webClient.Dispose();
                        webClient = null;
                    }
                }
            }
        }
        // Yielding the nested enumerator runs DllLoad to completion inside this coroutine, so
        // loading follows the update check once the check has finished.
        yield return DllLoad();
    }

    IEnumerator DllLoad()
    {
        DebugLog.Log("正在加载脚本，请稍等...");
        // Both UI references are looked up again here because DllLoad can also be entered directly
        // from CheckUpdate.
        txtLoadingInfo = GameObject.Find("Canvas").transform.Find("GameLoading/LoadingInfo").GetComponent<Text>();
        sliderLoadingInfo = GameObject.Find("Canvas").transform.Find("GameLoading/Slider").GetComponent<Slider>();
        txtLoadingInfo.text = "正在加载脚本，请稍等...";
        sliderLoadingInfo.gameObject.SetActive(true);
        sliderLoadingInfo.value = 0;

        byte[] dll = null;
        byte[] pdb = null;
        string dllPath = "";
        string pdbPath = "";
        if (isLocal)
        {
            // Reading through UnityWebRequest also works where StreamingAssets lies inside the app
            // package, as on Android, where plain file APIs cannot open it.
            dllPath = Application.streamingAssetsPath + "/hotfix/hotfixproject.bytes";
        }
        else
        {
            dllPath = Application.persistentDataPath + "/hotfixproject.bytes";
        }
        DebugLog.Log("dll path: " + dllPath);
        UnityWebRequest webClient = UnityWebRequest.Get(dllPath);
        yield return webClient.SendWebRequest();
        // On a read error the coroutine yields one frame and carries on with dll still null, and
        // the null check further down then stops it.
        if (webClient.isHttpError || webClient.isNetworkError)
        {
            DebugLog.LogError("脚本加载失败: " + webClient.error);
            txtLoadingInfo.text = "脚本加载失败: " + webClient.error;
            webClient.Dispose();
            yield return null;
        }
        else
        {
            dll = webClient.downloadHandler.data;
            webClient.Dispose();
        }

        // The PDB is only read in local mode; a missing PDB leaves pdb null and only produces a
        // warning.
        if (isLocal)
        {
            pdbPath = Application.streamingAssetsPath + "/HotFixProject.pdb";
            webClient = UnityWebRequest.Get(pdbPath);
            yield return webClient.SendWebRequest();
            if (webClient.isHttpError || webClient.isNetworkError)
            {
                webClient.Dispose();
            }
            else
            {
                pdb = webClient.downloadHandler.data;
                webClient.Dispose();
            }
        }

        // Without assembly bytes nothing is loaded and OnSceneStart is never reached, so the label
        // keeps showing the last message.
        if (null == dll)
        {
            DebugLog.LogError("load dll ab fail");
            yield break;
        }
        if (isLocal && null == pdb)
        {
            DebugLog.LogWarning("load pdb fail");
        }

        // The file is an AssetBundle rather than raw IL; the assembly is stored in it as a
        // TextAsset named HotFixProject whose bytes are the DLL.
        AssetBundle ab = AssetBundle.LoadFromMemory(dll);
        TextAsset dllAsset = ab.LoadAsset<TextAsset>("HotFixProject");
        if (!dllAsset)
        {
            DebugLog.LogError("load dll fail");
            yield break;
        }

        // dll now holds the assembly bytes taken from the TextAsset instead of the bundle bytes.
        dll = dllAsset.bytes;
        streamDll = new MemoryStream(dll);

        // The release path passes no symbol stream; otherwise streamPDB is passed, and it is still
        // null when no PDB was read.
        if (isRelease)
        {
            myAppDomain.LoadAssembly(streamDll, null, new ILRuntime.Mono.Cecil.Pdb.PdbReaderProvider());
            DebugLog.Log("load dll release ok");
        }
        else
        {
            if (null != pdb)
            {
                streamPDB = new MemoryStream(pdb);
                DebugLog.Log("load pdb ok");
            }
            myAppDomain.LoadAssembly(streamDll, streamPDB, new ILRuntime.Mono.Cecil.Pdb.PdbReaderProvider());
            DebugLog.Log("load dll ok");
        }
        // Unloading with true also destroys the loaded TextAsset; the assembly bytes are already
        // wrapped in streamDll by this point.
        ab.Unload(true);
        DebugLog.Log("加载脚本成功，请稍等...");
        txtLoadingInfo.text = "加载脚本成功，请稍等...";
        sliderLoadingInfo.value = 1;
        // Redirections, adaptors and delegate registrations belong to myAppDomain, so they are set
        // up only on the first pass through here.
        if (!isStart)
        {
            InitializeILRuntime();
            // The debug service lets a debugger attach to the interpreter, so only a debug launch
            // opens its port.
            if (isDebugLog)
            {
                myAppDomain.DebugService.StartDebugService(56000);
            }
        }
        DebugLog.Log("App Start OK");
        isStart = true;
        // Passes the stGameObject value set on the component as the scene root for the interpreted
        // code.
        instance.OnSceneStart(stGameObject);

        yield return null;
    }

    /// <summary>
    /// Public so it can be called again with another scene object; each call stores that object and
    /// reruns the interpreted static InitScene.
    /// </summary>
    public void OnSceneStart(GameObject stObj)
    {
        stGameObject = stObj;
        myAppDomain.Invoke("SceneInit", "InitScene", null, new object[]{ stGameObject });
    }

    /// <summary>
    /// DllLoad calls this after LoadAssembly and before InitScene, so every binding is in place
    /// before any interpreted code runs.
    /// </summary>
    void InitializeILRuntime()
    {
        SetupCLRRedirection_AddComponent();
        SetupCLRRedirection_GetComponent();
        SetupCLRRedirection_CreateInstance();

        //这里需要注册所有热更DLL中用到的跨域继承Adapter，否则无法正确抓取引用
        myAppDomain.RegisterCrossBindingAdaptor(new CoroutineAdapter());
        // MonoBehaviourAdapter.Adaptor is the component the AddComponent redirect attaches for
        // interpreted types, so this adaptor must be registered for that redirect to work.
        myAppDomain.RegisterCrossBindingAdaptor(new MonoBehaviourAdapter());
        myAppDomain.RegisterCrossBindingAdaptor(new Adapter_EventTrigger());
        myAppDomain.RegisterCrossBindingAdaptor(new Adapt_IMessage());


        //缺省值注册
        myAppDomain.DelegateManager.RegisterMethodDelegate<Byte[], Int32, Int32>();
        myAppDomain.DelegateManager.RegisterMethodDelegate<ILTypeInstance>();
        myAppDomain.DelegateManager.RegisterMethodDelegate<ILTypeInstance, System.Net.Sockets.SocketError>();
        myAppDomain.DelegateManager.RegisterMethodDelegate<ILTypeInstance, System.EventArgs>();
        myAppDomain.DelegateManager.RegisterMethodDelegate<ILTypeInstance, System.Enum>();
        myAppDomain.DelegateManager.RegisterMethodDelegate<ILTypeInstance, System.String>();
        myAppDomain.DelegateManager.RegisterMethodDelegate<ILTypeInstance, System.Object>();
        myAppDomain.DelegateManager.RegisterMethodDelegate<ILTypeInstance, System.Byte>();
        myAppDomain.DelegateManager.RegisterMethodDelegate<ILTypeInstance, System.Char>();
        myAppDomain.DelegateManager.RegisterMethodDelegate<ILTypeInstance, System.Double>();
        myAppDomain.DelegateManager.RegisterMethodDelegate<ILTypeInstance, System.Int16>();
        myAppDomain.DelegateManager.RegisterMethodDelegate<ILTypeInstance, System.Int32>();
        myAppDomain.DelegateManager.RegisterMethodDelegate<ILTypeInstance, System.Int64>();
        myAppDomain.DelegateManager.RegisterMethodDelegate<ILTypeInstance, System.UInt16>();
        myAppDomain.DelegateManager.RegisterMethodDelegate<ILTypeInstance, System.UInt32>();
        myAppDomain.DelegateManager.RegisterMethodDelegate<ILTypeInstance, System.UInt64>();
        myAppDomain.DelegateManager.RegisterFunctionDelegate<ILTypeInstance, ILTypeInstance, System.Int32>();
        myAppDomain.DelegateManager.RegisterFunctionDelegate<ILTypeInstance, System.Boolean>();
        myAppDomain.DelegateManager.RegisterMethodDelegate<System.Net.Sockets.SocketError>();
        myAppDomain.DelegateManager.RegisterMethodDelegate<System.EventArgs>();
        myAppDomain.DelegateManager.RegisterMethodDelegate<System.Enum>();
        myAppDomain.DelegateManager.RegisterMethodDelegate<System.String>();
        myAppDomain.DelegateManager.RegisterMethodDelegate<System.Object>();
        myAppDomain.DelegateManager.RegisterMethodDelegate<System.Boolean>();
        myAppDomain.DelegateManager.RegisterMethodDelegate<System.Byte>();
        myAppDomain.DelegateManager.RegisterMethodDelegate<System.Char>();
        myAppDomain.DelegateManager.RegisterMethodDelegate<System.Double>();
        myAppDomain.DelegateManager.RegisterMethodDelegate<System.Int16>();
        myAppDomain.DelegateManager.RegisterMethodDelegate<System.Int32>();
        myAppDomain.DelegateManager.RegisterMethodDelegate<System.Int64>();
        myAppDomain.DelegateManager.RegisterMethodDelegate<System.UInt16>();
        myAppDomain.DelegateManager.RegisterMethodDelegate<System.UInt32>();
        myAppDomain.DelegateManager.RegisterMethodDelegate<System.UInt64>();
        myAppDomain.DelegateManager.RegisterMethodDelegate<System.IAsyncResult>();
        myAppDomain.DelegateManager.RegisterMethodDelegate<System.Object, System.EventArgs>();
        myAppDomain.DelegateManager.RegisterMethodDelegate<UnityEngine.GameObject, System.Boolean>();
        myAppDomain.DelegateManager.RegisterMethodDelegate<UnityEngine.GameObject>();
        myAppDomain.DelegateManager.RegisterMethodDelegate<UnityEngine.Events.UnityAction>();
        myAppDomain.DelegateManager.RegisterMethodDelegate<UnityEngine.EventSystems.BaseEventData>();
        myAppDomain.DelegateManager.RegisterMethodDelegate<System.Object, ILTypeInstance>();

        myAppDomain.DelegateManager.RegisterMethodDelegate<UnityEngine.EventSystems.BaseEventData>();
        myAppDomain.DelegateManager.RegisterMethodDelegate<System.Object, ILTypeInstance>();
        myAppDomain.DelegateManager.RegisterFunctionDelegate<Single>();
        myAppDomain.DelegateManager.RegisterMethodDelegate<Single>();

        // These signatures for the adaptor type match the Comparison and Predicate convertors for
        // it further down; each convertor casts to the matching Func shape registered here.
        myAppDomain.DelegateManager.RegisterFunctionDelegate<MonoBehaviourAdapter.Adaptor, MonoBehaviourAdapter.Adaptor, System.Int32>();
        myAppDomain.DelegateManager.RegisterFunctionDelegate<MonoBehaviourAdapter.Adaptor, System.Boolean>();
        myAppDomain.DelegateManager.RegisterMethodDelegate<UnityEngine.EventSystems.BaseEventData>();
        myAppDomain.DelegateManager.RegisterMethodDelegate<System.Object, ILRuntime.Runtime.Intepreter.ILTypeInstance>();
        myAppDomain.DelegateManager.RegisterFunctionDelegate<System.UInt32, System.Boolean>();
        myAppDomain.DelegateManager.RegisterFunctionDelegate<Adapt_IMessage.Adaptor>();

        // A convertor turns the Action or Func that ILRuntime builds into the exact delegate type
        // a CLR API expects; this one wraps a Func<uint, bool> as a Predicate<uint>, and each
        // convertor below follows the same pattern.
        myAppDomain.DelegateManager.RegisterDelegateConvertor<System.Predicate<uint>>(act => { return new System.Predicate<uint>((obj) => { return ((Func<uint, bool>)act)(obj); }); });
        myAppDomain.DelegateManager.RegisterDelegateConvertor<UnityEngine.Events.UnityAction<UnityEngine.EventSystems.BaseEventData>>((act) =>{  return new UnityEngine.Events.UnityAction<UnityEngine.EventSystems.BaseEventData>((arg0) => {((Action<UnityEngine.EventSystems.BaseEventData>)act)(arg0);});});
        #region dotween

        // DOTween's getter, setter and callback are delegate types of their own, so tweens built
        // from interpreted code need these three convertors.
        myAppDomain.DelegateManager.RegisterDelegateConvertor<DG.Tweening.Core.DOGetter<float>>((act) =>
        {
            return new DG.Tweening.Core.DOGetter<float>(() =>
            {
                return ((Func<float>)act)();
            });
        });

        myAppDomain.DelegateManager.RegisterDelegateConvertor<DG.Tweening.Core.DOSetter<float>>((act) =>
        {
            return new DG.Tweening.Core.DOSetter<float>((pNewValue) =>
            {
                ((Action<float>)act)(pNewValue);
            });
        });

        myAppDomain.DelegateManager.RegisterDelegateConvertor<TweenCallback>((act) =>
        {
            return new TweenCallback(() =>
            {
                ((Action)act)();
            });
        });
        #endregion
        // Comparison and Predicate convertors let interpreted code pass lambdas to List methods
        // such as Sort and Find over adaptors or interpreted instances.
        myAppDomain.DelegateManager.RegisterDelegateConvertor<System.Comparison<MonoBehaviourAdapter.Adaptor>>((act) =>
        {
            return new System.Comparison<MonoBehaviourAdapter.Adaptor>((x, y) =>
            {
                return ((Func<MonoBehaviourAdapter.Adaptor, MonoBehaviourAdapter.Adaptor, Int32>)act)(x, y);
            });
        });
        // Covers Unity event listeners that take no argument, such as button clicks, and those
        // that take a bool, such as toggle changes.
        myAppDomain.DelegateManager.RegisterDelegateConvertor<UnityEngine.Events.UnityAction>((act) =>
        {
            return new UnityEngine.Events.UnityAction(() =>
            {
                ((Action)act)();
            });
        });

        // Wraps an Action<IAsyncResult> as an AsyncCallback for Begin/End style asynchronous
        // calls, matching the IAsyncResult method delegate registered above.
        myAppDomain.DelegateManager.RegisterDelegateConvertor<System.AsyncCallback>((act) =>
        {
            return new System.AsyncCallback((ar) =>
            {
                ((Action<IAsyncResult>)act)(ar);
            });
        });

        myAppDomain.DelegateManager.RegisterDelegateConvertor<UnityEngine.Events.UnityAction<System.Boolean>>((act) =>
        {
            return new UnityEngine.Events.UnityAction<System.Boolean>((arg0) =>
            {
                ((Action<System.Boolean>)act)(arg0);
            });
        });

        myAppDomain.DelegateManager.RegisterDelegateConvertor<System.Comparison<ILTypeInstance>>((act) =>
        {
            return new System.Comparison<ILTypeInstance>((x, y) =>
            {
                return ((Func<ILTypeInstance, ILTypeInstance, Int32>)act)(x, y);
            });
        });
        myAppDomain.DelegateManager.RegisterDelegateConvertor<System.Predicate<ILTypeInstance>>((act) =>
        {
            return new System.Predicate<ILTypeInstance>((obj) =>
            {
                return ((Func<ILTypeInstance, Boolean>)act)(obj);
            });
        });
        myAppDomain.DelegateManager.RegisterDelegateConvertor<System.Predicate<MonoBehaviourAdapter.Adaptor>>((act) =>
        {
            return new System.Predicate<MonoBehaviourAdapter.Adaptor>((obj) =>
            {
                return ((Func<MonoBehaviourAdapter.Adaptor, Boolean>)act)(obj);
            });
        });
    }

    /// <summary>
    /// GameObject has both a generic AddComponent and an AddComponent that takes a Type; filtering
    /// on one generic argument keeps only the generic one, which is redirected to the static
    /// AddComponent below.
    /// </summary>
    unsafe void SetupCLRRedirection_AddComponent()
    {
        foreach (var i in typeof(UnityEngine.GameObject).GetMethods())
        {
            if (i.Name == "AddComponent" && i.GetGenericArguments().Length == 1)
            {
                myAppDomain.RegisterCLRMethodRedirection(i, AddComponent);
            }
        }
    }

    unsafe void SetupCLRRedirection_GetComponent()
    {
        foreach (var i in typeof(UnityEngine.GameObject).GetMethods())
        {
            if (i.Name == "GetComponent" && i.GetGenericArguments().Length == 1)
            {
                myAppDomain.RegisterCLRMethodRedirection(i, GetComponent);
            }
        }
    }

    /// <summary>
    /// Only open generic definitions, that is CreateInstance&lt;T&gt;(), are redirected; the
    /// overloads that take a Type behave as usual.
    /// </summary>
    unsafe void SetupCLRRedirection_CreateInstance()
    {
        foreach (var i in typeof(Activator).GetMethods())
        {
            if (i.Name == "CreateInstance" && i.IsGenericMethodDefinition)
            {
                myAppDomain.RegisterCLRMethodRedirection(i, CreateInstance);
            }
        }
    }

    /// <summary>
    /// Searches this component's own GameObject for an adaptor whose interpreted instance has the
    /// given type and returns that adaptor, taking the first match, or null if none matches.
    /// </summary>
    MonoBehaviourAdapter.Adaptor GetComponent(ILRuntime.CLR.TypeSystem.ILType type)
    {
        foreach (var i in GetComponents<MonoBehaviourAdapter.Adaptor>())
        {
            if (i.ILInstance != null)//ILRuntime的实例
            {
                if (i.ILInstance.Type == type)
                    return i;
            }
        }
        return null;
    }

    /// <summary>
    /// Replaces GameObject.AddComponent&lt;T&gt;() for interpreted callers: the only stack argument
    /// is the GameObject the call was made on, at esp - 1; it is read and freed, and the result is
    /// pushed into the same slot, so the call consumes one value and leaves one.
    /// </summary>
    static unsafe StackObject* AddComponent(ILIntepreter __intp, StackObject* __esp, IList<object> __mStack, CLRMethod __method, bool isNewObj)
    {
        ILRuntime.Runtime.Enviorment.AppDomain __domain = __intp.AppDomain;

        var ptr = __esp - 1;

        UnityEngine.GameObject instance = StackObject.ToObject(ptr, __domain, __mStack) as UnityEngine.GameObject;
        // Matches what a call on a null reference would do.
        if (instance == null)
            throw new System.NullReferenceException();

        __intp.Free(ptr);

        if (__method.GenericArguments == null || __method.GenericArguments.Length != 1)
            return __esp;

        var genericArgument = __method.GenericArguments[0];
        object res;
        // For a CLR type, Unity's own AddComponent(Type) does the work and returns the real
        // component.
        if (genericArgument is CLRType)
        {
            res = instance.AddComponent(genericArgument.TypeForCLR);
        }
        else
        {
            var ilInstance = new ILTypeInstance(genericArgument as ILType, false);//手动创建实例是因为默认方法会new MonoBehaviour造成实例不一致
            var clrInstance = instance.AddComponent<MonoBehaviourAdapter.Adaptor>();//直接创建一个MonoBehaviour代理，因此2边都需要保存
            clrInstance.ILInstance = ilInstance;//这是给ILRuntime调用使用的
            clrInstance.AppDomain = __domain;
            ilInstance.CLRInstance = clrInstance;//这是热更DLL调用和Unity调用使用的

            res = clrInstance.ILInstance;//交给ILRuntime的实例应该为ILInstance

            clrInstance.Awake();//因为Unity调用这个方法时还没准备好所以这里补调一次，这里调不调都行，不影响流程，只是为了模拟Unity的流程。因为CLR绑定的实例是调用基类的构造函数，因此这里模拟一下
        }

        return ILIntepreter.PushObject(ptr, __mStack, res);
    }

    /// <summary>
    /// Replaces GameObject.GetComponent&lt;T&gt;() with the same stack handling as AddComponent;
    /// for an interpreted type it returns the interpreted instance of the first matching adaptor,
    /// or null, so interpreted code receives its own object rather than the adaptor.
    /// </summary>
    static unsafe StackObject* GetComponent(ILIntepreter __intp, StackObject* __esp, IList<object> __mStack, CLRMethod __method, bool isNewObj)
    {
        ILRuntime.Runtime.Enviorment.AppDomain __domain = __intp.AppDomain;

        var ptr = __esp - 1;

        UnityEngine.GameObject instance = StackObject.ToObject(ptr, __domain, __mStack) as UnityEngine.GameObject;
        if (instance == null)
            throw new System.NullReferenceException();

        __intp.Free(ptr);

        if (__method.GenericArguments == null || __method.GenericArguments.Length != 1)
            return __esp;

        var genericArgument = __method.GenericArguments[0];
        object res = null;
        if (genericArgument is CLRType)
        {
            // Returns Unity's component of that type, or null when the object has none.
            res = instance.GetComponent(genericArgument.TypeForCLR);
        }
        else
        {
            var components = instance.GetComponents<MonoBehaviourAdapter.Adaptor>();
            foreach (var i in components)
            {
                if (i.ILInstance != null)
                {
                    if (i.ILInstance.Type == genericArgument)
                    {
                        res = i.ILInstance;
                        break;
                    }
                }
            }
        }

        return ILIntepreter.PushObject(ptr, __mStack, res);
    }

    /// <summary>
    /// Replaces Activator.CreateInstance&lt;T&gt;(), which takes no arguments, so the result is
    /// pushed at esp itself rather than one slot below it.
    /// </summary>
    unsafe StackObject* CreateInstance(ILIntepreter intp, StackObject* esp, IList<object> mStack, CLRMethod method, bool isNewObj)
    {
        var genericArgument = method.GenericArguments;
        if (genericArgument != null && genericArgument.Length == 1)
        {
            var type = genericArgument[0];
            object res;
            if (type is ILType)
            {
                //热更DLL内的类型，创建实例并调用默认构造函数
                res = ((ILType)type).Instantiate(true);
            }
            else
            {
                //Unity主工程的类，不需要任何特殊处理，直接调用系统接口
                res = System.Activator.CreateInstance(type.TypeForCLR);
            }

            return ILIntepreter.PushObject(esp, mStack, res);
        }

        // Reached only when the redirected method does not carry exactly one generic argument.
        throw new System.EntryPointNotFoundException();
    }

}

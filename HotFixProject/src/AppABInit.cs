/*
 * Runs the loading screen. Start finds the loading text and slider, waits 0.1 seconds and asks
 * UserManager to connect, and Update pumps UserManager every frame. ABDownLoad saves each listed
 * resource to persistentDataPath/ab/<ResName>.bytes, retrying failed requests every 2 seconds,
 * stores each version in PlayerPrefs, then goes on into ABInit. ABLoad runs ABInit alone. ABInit
 * loads the four bundles in strABArray and places each one's root prefab under Canvas, then sets
 * IsABInitFinish, hides GameLoading and loads the login scene.
 */
using System;
using System.Collections;
using System.IO;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Networking;
using System.Collections.Generic;
using ProtocolCs;
using Google.Protobuf;
using Google.Protobuf.Collections;


public class AppABInit : MonoBehaviour
{
    /// <summary>
    /// Set in Awake, so the most recently woken instance is the one reached through it.
    /// </summary>
    public static AppABInit Instance;
    // 热更的AB包列表
    public static string[] strABArray = new string[4]
      { 
        "Hot_PicCommon",
       "Hot_PreCommon",
       "Hot_Configdata",
        "Hot_AudioCommon"
    };

    /// <summary>
    /// 资源初始化是否完成
    /// </summary>
    private bool isABInitFinish = false;
    public bool IsABInitFinish
    {
        get { return isABInitFinish; }
    }

    private Text txtLoadingInfo;
    private Slider sliderLoadingInfo;

    private void Awake()
    {
        Instance = this;
    }

    // Use this for initialization
    void Start()
    {
        DebugLog.Log("AppABInit Start");

        txtLoadingInfo = gameObject.transform.Find("GameLoading/LoadingInfo").GetComponent<Text>();
        sliderLoadingInfo = gameObject.transform.Find("GameLoading/Slider").GetComponent<Slider>();
        // Hidden until a download or load starts and shows it again.
        sliderLoadingInfo.gameObject.SetActive(false);

        StartCoroutine(ConnectServer());
    }

    /// <summary>
    /// 连接服务器
    /// </summary>
    IEnumerator ConnectServer()
    {
        yield return new WaitForSeconds(0.1f);

        UserManager.GetInstance().ConnectServer();
    }

    // Update is called once per frame
    void Update()
    {
        UserManager.GetInstance().Update();
    }

    private void OnDestroy()
    {
    }

    /// <summary>
    /// 下载资源
    /// </summary>
    /// <param name="stInfoList"></param>
    public void ABDownLoad(RepeatedField<res_update_info> stInfoList)
    {
        StartCoroutine(ABGet(stInfoList));
    }

    /// <summary>
    /// 加载资源
    /// </summary>
    public void ABLoad()
    {
        StartCoroutine(ABInit());
    }

    IEnumerator ABGet(RepeatedField<res_update_info> stInfoList)
    {
        DebugLog.Log("ab download start");

        string abFilePath = string.Format("{0}/ab/", Application.persistentDataPath);
        if (!Directory.Exists(abFilePath))
        {
            Directory.CreateDirectory(abFilePath);
        }
        DebugLog.Log(string.Format("ab file path[{0}]", abFilePath));

        sliderLoadingInfo.gameObject.SetActive(true);
        sliderLoadingInfo.value = 0;

        for (int i = 0; i < stInfoList.Count; i++)
        {
            DebugLog.Log(string.Format("正在更新资源 [{0}/{1}]", i + 1, stInfoList.Count));
            txtLoadingInfo.text = string.Format("正在更新资源 [{0}/{1}]", i + 1, stInfoList.Count);

            UnityWebRequest webClient = UnityWebRequest.Get(stInfoList[i].ResUrl);
            // UnityWebRequest.timeout is in seconds, so each attempt may take up to five minutes.
            webClient.timeout = 300;
            webClient.SendWebRequest();

            bool isDone = false;
            int iCount = 0;
            // The outer loop stays on the same entry until one request succeeds, and there is no
            // retry cap. The inner loop yields each frame and feeds downloadProgress to the
            // slider.
            while (!isDone)
            {
                while (!webClient.isDone)
                {
                    sliderLoadingInfo.value = webClient.downloadProgress;
                    yield return 0;
                }

                DebugLog.Log(string.Format("loop count[{0}]", ++iCount));

                if (webClient.isHttpError || webClient.isNetworkError)
                {
                    DebugLog.LogError(string.Format("更新资源 [{0}] 失败 [{1}]", i + 1, webClient.error));
                    txtLoadingInfo.text = string.Format("更新资源 [{0}] 失败 [{1}]", i + 1, webClient.error);
                    // The failed request is disposed, and a new one is sent after the 2-second
                    // wait. continue then goes back to waiting on the new request.
                    webClient.Dispose();

                    yield return new WaitForSeconds(2);

                    DebugLog.LogError(string.Format("更新资源 [{0}] 失败，重试中...", i + 1));
                    txtLoadingInfo.text = string.Format("更新资源 [{0}] 失败，重试中...", i + 1);
                    webClient = UnityWebRequest.Get(stInfoList[i].ResUrl);
                    webClient.timeout = 300;
                    webClient.SendWebRequest();

                    continue;
                }
                else
                {
                    sliderLoadingInfo.value = 1;

                    // Set before the name check, so a rejected name still ends the retry loop and
                    // moves on to the next entry, with nothing written and no version stored.
                    isDone = true;

                    string abFile = abFilePath + stInfoList[i].ResName + ".bytes";
                    // ResName comes from the update list. A name such as "../x" would resolve
                    // outside the ab folder and is refused here.
                    if (!IsInsideFolder(abFilePath, abFile))
                    {
                        DebugLog.LogError(string.Format("资源名称无效 [{0}]", stInfoList[i].ResName));
                        webClient.Dispose();
                        webClient = null;
                        break;
                    }

                    byte[] btABData = webClient.downloadHandler.data;
                    File.WriteAllBytes(abFile, btABData);
                    // The version is stored under the resource name only after the file write has
                    // returned.
                    PlayerPrefs.SetInt(stInfoList[i].ResName, stInfoList[i].ResVersion);

                    webClient.Dispose();
                    webClient = null;
                    break;
                }
            }
        }

        DebugLog.Log("ab download end");

        // Unity runs a yielded IEnumerator as a nested coroutine, so loading starts only once
        // every download has finished.
        yield return ABInit();
    }

    /// <summary>
    /// Appends a separator so that a base of ".../ab" does not match ".../abc/x". For example,
    /// ".../ab/../x.bytes" resolves to ".../x.bytes", which does not start with ".../ab/" and is
    /// refused. The comparison is ordinal and so case-sensitive.
    /// </summary>
    private static bool IsInsideFolder(string baseFolder, string filePath)
    {
        string basePath = Path.GetFullPath(baseFolder);
        if (!basePath.EndsWith(Path.DirectorySeparatorChar.ToString()) && !basePath.EndsWith(Path.AltDirectorySeparatorChar.ToString()))
        {
            basePath += Path.DirectorySeparatorChar;
        }
        return Path.GetFullPath(filePath).StartsWith(basePath, StringComparison.Ordinal);
    }

    private IEnumerator ABInit()
    {
        DebugLog.Log("ab load start");

        sliderLoadingInfo.gameObject.SetActive(true);
        sliderLoadingInfo.value = 0;

        for (int i = 0; i < strABArray.Length; i++)
        {
            DebugLog.Log(string.Format("正在关联资源 [{0}/{1}]", i + 1, strABArray.Length));
            txtLoadingInfo.text = string.Format("正在关联资源 [{0}/{1}]", i + 1, strABArray.Length);

            string strABName = strABArray[i];
            string filePath = "";
            if (AppStart.isLocal)
            {
                // Only the file path is lower-cased. LoadAsset below uses the name in its original
                // case.
                filePath = string.Format("{0}/hotfix/{1}.bytes", Application.streamingAssetsPath, strABName.ToLower());
            }
            else
            {
                filePath = string.Format("{0}/ab/{1}.bytes", Application.persistentDataPath, strABName.ToLower());
                if (!File.Exists(filePath))
                {
                    // A missing file is only logged, and loading the bundle is still attempted.
                    DebugLog.LogError(string.Format("资源文件不存在 [{0}] ", filePath));
                }
            }

            AssetBundle ab = AssetBundle.LoadFromFile(filePath);

            // Yielding an object that is not a yield instruction just waits one frame.
            yield return ab;
            // A missing or unreadable file gives no bundle: the failure is shown on the loading
            // screen and loading stops, as for a bundle without its root prefab below.
            if (ab == null)
            {
                DebugLog.LogError(string.Format("关联资源 [{0}] 失败", i + 1));
                txtLoadingInfo.text = string.Format("关联资源 [{0}] 失败", i + 1);
                yield break;
            }
            GameObject objAsset = ab.LoadAsset<GameObject>(strABName);
            if (objAsset == null)
            {
                // Ends the whole coroutine early: IsABInitFinish stays false, the loading screen
                // stays up and the login scene is not loaded. The bundle is unloaded first, so
                // that a later load of it can succeed.
                ab.Unload(false);
                yield break;
            }
            GameObject objInstance = GameObject.Instantiate<GameObject>(objAsset);
            if (objInstance == null)
            {
                ab.Unload(false);
                yield break;
            }


            objInstance.name = strABArray[i];
            // 热更资源暂时放在UI层
            objInstance.layer = LayerMask.NameToLayer("UI");
            // Needs an active object named "Canvas" in the scene, or Find returns null.
            objInstance.transform.SetParent(GameObject.Find("Canvas").transform);

            // false unloads the bundle but keeps the objects already loaded from it, so the
            // instance just made stays intact.
            ab.Unload(false);

            // Gives 0.25, 0.5, 0.75, then 1 for the four bundles.
            sliderLoadingInfo.value = (float)(i + 1) / strABArray.Length;
        }

        DebugLog.Log("ab load end");

        sliderLoadingInfo.value = 1;
        isABInitFinish = true;
        GameObject.Find("Canvas").transform.Find("GameLoading").gameObject.SetActive(false);
        SceneInit.LoadScene(SceneInit.SceneType.SCENE_TYPE_LOGIN);

    }
}

/*
 * Switches scenes in two steps: LoadScene records the target type in a static field and loads one
 * of two Unity scenes asynchronously, and InitScene later adds the component that drives that type
 * to a given object. The social login helper turns a result table into a login request for the
 * user manager, and LoadUIPanel places named panels on the canvas.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.SceneManagement;
using ProtocolCs;
public class SceneInit
{
    public enum SceneType
    {
        SCENE_TYPE_INIT     = 0,
        SCENE_TYPE_LOGIN    = 1,
        SCENE_TYPE_LOBBY    = 2,
        SCENE_TYPE_GAME     = 3,
        SCENE_TYPE_Count,
    };
    public static SceneType iSceneType;
    public static void InitILRuntime()
    {

    }
    /// <summary>
    /// Reads iSceneType, which stays SCENE_TYPE_INIT until LoadScene sets it. If an object tagged
    /// DebugCanvas exists, its canvas is pointed at the Main Camera.
    /// </summary>
    public static void InitScene(GameObject stObj)
    {
        GameObject debugObj = GameObject.FindGameObjectWithTag("DebugCanvas");
        if (debugObj != null)
            debugObj.GetComponent<Canvas>().worldCamera = GameObject.Find("Main Camera").GetComponent<Camera>();

        switch (iSceneType)
        {
            case SceneType.SCENE_TYPE_INIT:
                stObj.AddComponent<AppABInit>();
                break;
            case SceneType.SCENE_TYPE_LOGIN:
                stObj.AddComponent<Login>();
                break;
            case SceneType.SCENE_TYPE_LOBBY:
				stObj.AddComponent<Lobby>();

				break;
            case SceneType.SCENE_TYPE_GAME:
                stObj.AddComponent<GameSanXiao>();
                break;
            default:
                DebugLog.LogError(string.Format("invalid SceneType [{0}]", iSceneType));
                break;
        }
        return;
    }

    public static void LoadScene(SceneType iType)
    {
        iSceneType = iType;
        // Only the init type uses SceneInit; login, lobby and game all share SceneNormal and
        // differ only by the component InitScene adds.
        if (iType == SceneType.SCENE_TYPE_INIT)
            SceneManager.LoadSceneAsync("SceneInit");
        else
            SceneManager.LoadSceneAsync("SceneNormal");
    }


    /// <summary>
    /// All five keys must be present, since ToString is called on each, and sex must parse as an
    /// integer. Platforms other than iPhone and Android send platform value 0, and the waiting
    /// overlay is closed before the request is sent.
    /// </summary>
    public static void LoginWeChat(Hashtable result)
    {
        int iPlat = 0;

        string name = result["nickname"].ToString();
        string openId = result["openid"].ToString();
        string sex = result["sex"].ToString();
        string url = result["headimgurl"].ToString();
		string UnId = result["unionid"].ToString();

		if (Application.platform == RuntimePlatform.IPhonePlayer)
            iPlat = (int)AvatarPlatForm.PlatIos;
		else if (Application.platform == RuntimePlatform.Android)

            iPlat = (int)AvatarPlatForm.PlatAndroid;

        Dialog.CancelWaiteForDlg();

        UserManager.GetInstance().UserLoginWeixinReq(openId, "", name, url, int.Parse(sex),
            (AvatarPlatForm)iPlat, UnId);
        return;
    }

    public static void LoadUIPanel(string strPanelName)
    {
        GameObject dlgPrefab = GameObject.Instantiate(LoadedObject.GetObjCommon(strPanelName));
        // Naming the copy after the panel drops the (Clone) suffix, so
        // GameObject.Find(strPanelName) can locate it.
        dlgPrefab.name = strPanelName;
        dlgPrefab.transform.SetParent(GameObject.Find("Canvas").transform);
        dlgPrefab.GetComponent<RectTransform>().localScale = Vector3.one;
        dlgPrefab.GetComponent<RectTransform>().localPosition = Vector3.zero;
        dlgPrefab.GetComponent<RectTransform>().sizeDelta = Vector2.zero;
    }
}

/*
 * Runs when each scene starts and hands control to the persistent AppStart object. In SceneInit it
 * creates that object on the first load, or asks the existing one to check for updates. In every
 * other scene it passes its own game object to AppStart.OnSceneStart. Its public string methods
 * receive callbacks from the native side: the auth result, the nickname and the user-info JSON.
 * GetNickName must arrive before GetUserInfo, because the stored nickname goes into the login
 * table.
 */
using System;
using System.Collections;
using UnityEngine;
using UnityEngine.SceneManagement;
using LitJson;

//每个scene开始执行的类 也是出口
public class SceneStart : MonoBehaviour {

    string NickName = "";

    void Start()
    {
        string sceneName = SceneManager.GetActiveScene().name;

        DebugLog.Log(String.Format("Scene [{0}] Start", SceneManager.GetActiveScene().name));

        // Found by name, so the object created below under this name is the one later scenes find.
        // Outside SceneInit, go is used without a null check, so SceneInit must run first.
        GameObject go = GameObject.Find("AppStart");

        if (SceneManager.GetActiveScene().name == "SceneInit")
        {
            if (go == null)
            {
                go = new GameObject("AppStart");
                // Survives scene loads, which is what lets the Find above succeed in later scenes.
                GameObject.DontDestroyOnLoad(go);
                go.AddComponent<AppStart>();
                go.GetComponent<AppStart>().stGameObject = (this.gameObject);
            }
            else
            {
                AppStart.instance.stGameObject = (this.gameObject);
                go.GetComponent<AppStart>().CheckUpdate();
            }
            return;
        }
        else
        {
            AppStart.instance.stGameObject = (this.gameObject);
            go.GetComponent<AppStart>().OnSceneStart(this.gameObject);
            
        }
    }

    void Update()
    {

    }

    public void GetReSult(string result)
    {
        // A "CNFalse" result leaves the draw flags untouched.
        if (result.Equals("CNFalse"))
        {
            return;
        }

        try {
            Debug.Log("授权成功回调:"+result);

            // A callback grants the draw only while the share-for-draw flag is set. The flag is
            // then cleared, so a second callback cannot grant it again.
            if (LoginByWeChat.ShareBackChouJiang == true)
            {
               LoginByWeChat.CanChouJiang = true;
               LoginByWeChat.ShareBackChouJiang = false;
            }
          
        }
        catch (System.Exception e)
        {
            Debug.Log("exception: " + e.ToString());
        }
    }

    public void GetNickName(string nickName)
    {
        NickName = nickName;
    }

    public void GetUserInfo(string userInfoJson)
    {
        // The JSON must hold openid, unionid, an integer sex and headimgurl. A missing key or a
        // wrong type throws here, and nothing in this method catches it.
        JsonData jsnblock = JsonMapper.ToObject(userInfoJson);
        
        string openid = (string)jsnblock["openid"];
        string unionid = (string)jsnblock["unionid"];
        
        int sex = (int)jsnblock["sex"];
        Debug.Log("Unity输出: " + jsnblock["sex"]);
        string headimgurl = (string)jsnblock["headimgurl"];
        Hashtable hs = new Hashtable();
        // Taken from the earlier GetNickName call; if that never ran, the field's initial value is
        // sent.
        hs.Add("nickname", NickName);
        hs.Add("openid", openid);
        hs.Add("sex", sex);
        hs.Add("headimgurl", headimgurl);
        hs.Add("unionid", unionid);
        LoginByWeChat.GvoiceOpenID = unionid;
        AppStart.instance.AndroidLogin(hs);
    }
    
    void OnDestroy()
    {
        Debug.Log(String.Format("Scene [{0}] Destroy", SceneManager.GetActiveScene().name));
    }
}

/*
 * Connects the game to Java methods on the current Android activity. These cover sharing text,
 * downloaded icons and screenshots, and starting two partner logins; iOS paths download or capture
 * images into files. Start caches the UnityPlayer class and its currentActivity object and
 * publishes the component through the static Instance, so Start must run before any Android share
 * call. Each share method starts a coroutine that waits for a download or the end of the frame,
 * encodes a texture to PNG and writes it under persistentDataPath. It then passes that path, plus
 * the static URLs and keys, to a Java method by name. Those statics are read when each coroutine
 * runs, so they must be filled before a share starts.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using System;

/*===============
 * 微信登入接口
 * ==============
 */
public class LoginByWeChat : MonoBehaviour
{
    /// <summary>
    /// 版本控制
    /// </summary>
    public int GameVersion = 10;
    private string screenShotPath = "";
    /// <summary>
    /// 斗地主分享
    /// </summary>
    public string majiangName = "斗地主";
    public string majiangLoad = "斗地主";
    /// <summary>
    /// Read by the coroutines at run time: ShareIconURL feeds the icon downloads, ShareBigPicURL
    /// the large-picture downloads, and DownLoadURL is handed to Java as the link shared with the
    /// text.
    /// </summary>
    public static string DownLoadURL = "";
    public static string ShareBigPicURL = "";
    public static string ShareIconURL = "";
    public static bool ShareBackChouJiang = false;//分享抽奖
    public static bool CanChouJiang = false;
    public static string GvoiceOpenID = "";
    /// <summary>
    /// AppKeyCN and AppSecretCN are passed with each of the three CN share calls to Java
    /// (SharePicCN, SharePicAndTxtCN, ShareRoomCN).
    /// </summary>
    public static string AppKeyCN = "";
    public static string AppSecretCN = "";//锤牛需要

    /// <summary>
    /// A static initializer runs once, when the class is first used, so this holds a 14-digit
    /// yyyyMMddHHmmss timestamp of that moment and does not change on later reads.
    /// </summary>
    public static string photoName = DateTime.Now.ToString("yyyyMMddHHmmss");

    /// <summary>
    /// Set in Start and cleared in OnDestroy, so it is null before the component starts and after
    /// it is destroyed.
    /// </summary>
    public static LoginByWeChat Instance;
    private AndroidJavaClass javaClass;
    /// <summary>
    /// Cached in Start; every share coroutine calls Java through javaObject, so a share begun
    /// before Start fails with a NullReferenceException.
    /// </summary>
    private AndroidJavaObject javaObject;
    public int GameType = 0;
    public bool IsIOSNewSharePic;
    /// <summary>
    /// Its underlying values, Firend = 0 and Moment = 1, match the int share type that the methods
    /// below pass to Java.
    /// </summary>
    public enum ShareType
    {
        Firend,
        Moment,
    };

    private void Start()
    {
        Instance = this;
        // Going through UnityPlayer.currentActivity is how Unity exposes the running Android
        // activity; these calls only work in an Android player.
        javaClass = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        javaObject = javaClass.GetStatic<AndroidJavaObject>("currentActivity");
    }

    public void AndroidWeChat()//测试
    {
    }


    /// <summary>
    /// 分享文字(显示图标)
    /// </summary>
    /// <param name="Text"></param>
    /// <param name="type">分享类型 type=0为分享给朋友，type=1为分享到朋友圈</param>
    public void EclipseShareText(string name, int ShareType)
    {
        // Returns quietly when Start has not yet cached the Java objects.
        if (javaClass == null)
        {
            DebugLog.Log("activity为null");
            return;
        }
        //调用java的ShareText方法
        javaObject.Call("ShareText", javaObject, name, ShareType);
    }
    /// <summary>
    /// 分享图片
    /// </summary>
    /// <param name="Text"></param>
    /// <param name="Title">分享图片下来链接排序 格式为 Client_shareTitle_1||Client_shareDesc||client_shareURL||Club_shareLogo</param>
    /// <param name="type">分享类型 type=0为分享给朋友，type=1为分享到朋友圈</param>
    public void EclipseSharePicAndText(string Text, string Title, int type)
    {
        // Returns at once; the actual share happens later, once LoadImageUrl has downloaded the
        // icon.
        StartCoroutine(LoadImageUrl(Text, Title, type));
    }
    /// <summary>
    /// 加载图片
    /// </summary>
    /// <param name="Text"></param>
    /// <param name="Title"></param>
    /// <param name="type"></param>
    /// <returns></returns>
    private IEnumerator LoadImageUrl(string Text, string Title, int type)
    {
        DebugLog.Log("ShareIconURL:" + ShareIconURL);
        WWW www = new WWW(ShareIconURL);
        yield return www;
        // Re-encodes the downloaded image as PNG whatever its original format, so Java receives
        // PNG bytes.
        byte[] btye = www.texture.EncodeToPNG();

        string Url = Application.persistentDataPath;
        Url += @"/Icon";
        // Every run writes the same file name, so a later share replaces the icon of an earlier
        // one.
        System.IO.File.WriteAllBytes(Url, btye);
        DebugLog.Log("in LoadImagUrl 3");
        // Java receives the download link, both strings, the local icon path and the share type,
        // in that order.
        javaObject.Call("ShareTextAndPic", DownLoadURL, Text, Title, Url, type);

        DebugLog.Log("in LoadImagUrl  4");
    }
    /// <summary>
    /// 分享长图片；
    /// </summary>
    /// <returns></returns>
    private IEnumerator ShareImage()
    {
        // Downloads the large picture and shares it with type 1 fixed, without any caller-supplied
        // type.
        WWW www = new WWW(ShareBigPicURL);
        yield return www;
        byte[] btye = www.texture.EncodeToPNG();
        string mFileName = Application.persistentDataPath;

        mFileName += @"/Icon";

        System.IO.File.WriteAllBytes(mFileName, btye);

        javaObject.Call("SharePic", mFileName, 1);
    }

    /// <summary>
    /// 截屏分享
    /// </summary>
    /// <param name="type">分享类型 type=0为分享给朋友，type=1为分享到朋友圈</param>
    public void EclipseSharePic(int type)
    {
        DebugLog.Log("Start++++");
        StartCoroutine(CaptureScreen(type));
    }
    /// <summary>
    /// 跳转微信进行分享
    /// </summary>
    /// <param name="type"></param>
    /// <returns></returns>
    private IEnumerator LoadShareImg(int type)
    {
        DebugLog.Log("Login Share Ye mian");
        // CaptureScreenshot writes its file after the frame renders, not during this call, so the
        // fixed two-second wait gives the write time to finish; on mobile a relative name is saved
        // under persistentDataPath, which is why the path below is built from it.
        ScreenCapture.CaptureScreenshot("Screenshot.png");
        yield return new WaitForSeconds(2.0f);
        string mFileName = Application.persistentDataPath;
        DebugLog.Log("Share Success " + mFileName);
        mFileName += @"/Screenshot.png";
        javaObject.Call("SharePic", mFileName, type);
    }

    /// <summary>
    /// 跳转微信进行截屏分享
    /// </summary>
    /// <param name="type"></param>
    /// <returns></returns>
    public IEnumerator CaptureScreen(int type)
    {
        string imagePath = Application.persistentDataPath;
        imagePath += @"/Screenshot.png";
        // ReadPixels must run after rendering has finished, so the coroutine waits for the end of
        // the frame; reading earlier would copy an incomplete frame.
        yield return new WaitForEndOfFrame();

        // The texture matches the full screen, e.g. 1080 by 1920 pixels on a portrait phone, and
        // RGB24 drops the alpha channel.
        Texture2D texture = new Texture2D(Screen.width, Screen.height, TextureFormat.RGB24, false);

        texture.ReadPixels(new Rect(0, 0, Screen.width, Screen.height), 0, 0);
        texture.Apply();
           // Yields one more frame so the pixel copy and the PNG encoding fall in separate frames.
           yield return 0;
        byte[] bytes = texture.EncodeToPNG();
        Destroy(texture);
        // Reuses one fixed path, so each capture replaces the previous screenshot before Java
        // reads it.
        System.IO.File.WriteAllBytes(imagePath, bytes);
        javaObject.Call("SharePic", imagePath, type);
    }

    public void WeChatTest()
    {
        // Sends a fixed greeting through the text share with type 0.
        ShareText("你好");
    }

    //分享泡泡文字
    public void ShareText(string Text)
    {
        // Always uses type 0, the first of the two share types.
        EclipseShareText(Text, 0);
    }

    /// <summary>
    /// IOS分享
    /// </summary>
    /// <param name="Title"></param>
    /// <param name="NeiRong"></param>
    private void IOSShareDownLoad(string Title, string NeiRong)
    {
        // Starts the icon download into the ImageCache folder; Title and NeiRong are only written
        // to the log.
        StartCoroutine(WeChatLoadImageUrl( Title, NeiRong));
    }

    private void IOSWeChatShareRoom(string Title, string NeiRong)
    {
        StartCoroutine(WeChatSDKShareRoom(Title, NeiRong));
    }

    private void IOSWeChatSharePic(int Type)
    {

        StartCoroutine(WeChatCaptureScreen(Type));
    }
    /// <summary>
    /// Unlike LoadImageUrl, this stores the icon in an ImageCache subfolder.
    /// </summary>
    private IEnumerator WeChatLoadImageUrl( string Title, string NeiRong)
    {
        DebugLog.Log("ShareIconURL:" + ShareIconURL);
        WWW www = new WWW(ShareIconURL);
        DebugLog.Log("进来了没有:" + ShareIconURL);
        yield return www;
        DebugLog.Log("进来了没有问题:" + ShareIconURL);
        byte[] btye = www.texture.EncodeToPNG();
        // Creates the folder first, because File.WriteAllBytes throws when the target directory
        // does not exist.
        if (!System.IO.Directory.Exists(Application.persistentDataPath + "/ImageCache/"))
        {
            System.IO.Directory.CreateDirectory(Application.persistentDataPath + "/ImageCache/");
        }
        string Url = Application.persistentDataPath + "/ImageCache/";
        Url += @"Icon";
        DebugLog.Log("i试试咯" + btye.Length + "路径" + Url);
        System.IO.File.WriteAllBytes(Url, btye);
        DebugLog.Log("in LoadImagUrl 3");

        DebugLog.Log("in LoadImagUrl  4");
    }

    /// <summary>
    /// Same download-and-save steps as WeChatLoadImageUrl; Title and NeiRong only appear in the log
    /// line.
    /// </summary>
    private IEnumerator WeChatSDKShareRoom(string Title, string NeiRong)
    {
        DebugLog.Log("ShareIconURL:" + ShareIconURL);
        WWW www = new WWW(ShareIconURL);
        yield return www;
        byte[] btye = www.texture.EncodeToPNG();
        if (!System.IO.Directory.Exists(Application.persistentDataPath + "/ImageCache/"))
        {
            System.IO.Directory.CreateDirectory(Application.persistentDataPath + "/ImageCache/");
        }
        string Url = Application.persistentDataPath + "/ImageCache/";
        Url += @"Icon";
        System.IO.File.WriteAllBytes(Url, btye);
        DebugLog.Log("in LoadImagUrl 3" + DownLoadURL + Title + NeiRong);

        DebugLog.Log("in LoadImagUrl  4");
    }
    /// <summary>
    /// Same capture steps as CaptureScreen, but the PNG goes to ImageCache/Screenshot.png.
    /// </summary>
    private IEnumerator WeChatCaptureScreen(int type)
    {
        if (!System.IO.Directory.Exists(Application.persistentDataPath + "/ImageCache/"))
        {
            System.IO.Directory.CreateDirectory(Application.persistentDataPath + "/ImageCache/");
        }
        string imagePath = Application.persistentDataPath + "/ImageCache/";
        imagePath += @"Screenshot.png";
        yield return new WaitForEndOfFrame();

        Texture2D texture = new Texture2D(Screen.width, Screen.height, TextureFormat.RGB24, false);

        texture.ReadPixels(new Rect(0, 0, Screen.width, Screen.height), 0, 0);
        texture.Apply();
        yield return 0;
        byte[] bytes = texture.EncodeToPNG();
        Destroy(texture);
        System.IO.File.WriteAllBytes(imagePath, bytes);
        DebugLog.Log("分享图片");

    }
    //nn分享图片
    public void SharePaiYou(string Text)
    {
        // Same call as ShareText: plain text with type 0.
        EclipseShareText(Text, 0);
    }
    /// <summary>
    /// 登入微信
    /// </summary>
    public void LoginWeChat()
    {
        DebugLog.Log("+++++++++++++++++++++++++++++++++ getUserInfo +++++++++++++++++++++");
        // Fetches the activity afresh instead of using the cached one, so login does not depend on
        // Start having run.
        AndroidJavaClass jclass = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        AndroidJavaObject jo = jclass.GetStatic<AndroidJavaObject>("currentActivity");
        if (jclass == null)
        {
            DebugLog.Log("activity is null");
            return;
        }

        // Login starts only for the CLIENT_SANXIAO client id; for any other id the method does
        // nothing more.
        if (AppStart.clientAppId == AppStart.ClientAppId.CLIENT_SANXIAO)
        {
            jo.Call("SdkLogin", "YOUR_WECHAT_APP_ID", "YOUR_WECHAT_APP_SECRET");
        }
    }

    public void LoginChuiNiu()
    {
        AndroidJavaClass jclass = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        AndroidJavaObject jo = jclass.GetStatic<AndroidJavaObject>("currentActivity");
        if (jclass == null)
        {
            DebugLog.Log("activity is null");
        }

        // Same client-id gate as LoginWeChat.
        if (AppStart.clientAppId == AppStart.ClientAppId.CLIENT_SANXIAO)
        {
            jo.Call("LoginCN", "YOUR_CN_APP_KEY", "YOUR_CN_APP_SECRET");
        }
    }
    /// <summary>
    /// 锤牛分享长图
    /// </summary>
    public void CNSharePic()
    {

        // Captures the screen into ImageCache and hands it to the CN share.
        StartCoroutine(CNCaptureScreen());
    }
    /// <summary>
    /// 锤牛长截图
    /// </summary>
    /// <returns></returns>
    private IEnumerator CNCaptureScreen()
    {
        if (!System.IO.Directory.Exists(Application.persistentDataPath + "/ImageCache/"))
        {
            System.IO.Directory.CreateDirectory(Application.persistentDataPath + "/ImageCache/");
        }
        string imagePath = Application.persistentDataPath + "/ImageCache/";
        imagePath += @"Screenshot.png";
        yield return new WaitForEndOfFrame();

        Texture2D texture = new Texture2D(Screen.width, Screen.height, TextureFormat.RGB24, false);

        texture.ReadPixels(new Rect(0, 0, Screen.width, Screen.height), 0, 0);
        texture.Apply();
        yield return 0;
        byte[] bytes = texture.EncodeToPNG();
        Destroy(texture);
        System.IO.File.WriteAllBytes(imagePath, bytes);
        DebugLog.Log("分享图片");
        // Passes the screenshot path together with AppKeyCN and AppSecretCN.
        javaObject.Call("SharePicCN", imagePath, AppKeyCN, AppSecretCN);
    }
    /// <summary>
    /// 分享截图
    /// </summary>
    public void XLSharePic()
    {

        // Captures the screen into ImageCache and hands it to the XL share.
        StartCoroutine(XLCaptureScreen());
    }
    /// <summary>
    /// 长截图
    /// </summary>
    /// <returns></returns>
    private IEnumerator XLCaptureScreen()
    {
        if (!System.IO.Directory.Exists(Application.persistentDataPath + "/ImageCache/"))
        {
            System.IO.Directory.CreateDirectory(Application.persistentDataPath + "/ImageCache/");
        }
        string imagePath = Application.persistentDataPath + "/ImageCache/";
        imagePath += @"Screenshot.png";
        yield return new WaitForEndOfFrame();

        Texture2D texture = new Texture2D(Screen.width, Screen.height, TextureFormat.RGB24, false);

        texture.ReadPixels(new Rect(0, 0, Screen.width, Screen.height), 0, 0);
        texture.Apply();
        yield return 0;
        byte[] bytes = texture.EncodeToPNG();
        Destroy(texture);
        System.IO.File.WriteAllBytes(imagePath, bytes);
        Debug.Log("分享图片");
        // SharePicXL takes only the image path, with no share type or keys.
        javaObject.Call("SharePicXL", imagePath);
    }

    /// <summary>
    /// Downloads the icon into ImageCache, then passes it to the XL text-and-picture share.
    /// </summary>
    private IEnumerator XLShareRoom(string Title, string NeiRong)
    {
        DebugLog.Log("ShareIconURL:" + ShareIconURL);
        WWW www = new WWW(ShareIconURL);
        yield return www;
        byte[] btye = www.texture.EncodeToPNG();
        if (!System.IO.Directory.Exists(Application.persistentDataPath + "/ImageCache/"))
        {
            System.IO.Directory.CreateDirectory(Application.persistentDataPath + "/ImageCache/");
        }
        string Url = Application.persistentDataPath + "/ImageCache/";
        Url += @"Icon";
        System.IO.File.WriteAllBytes(Url, btye);
        DebugLog.Log("in LoadImagUrl 3" + DownLoadURL + Title + NeiRong);
        // Argument order here is icon path, link, title, text, which differs from ShareTextAndPic,
        // where the link comes first and the path fourth.
        javaObject.Call("SharePicAndTxtXL", Url, DownLoadURL, Title, NeiRong);

        DebugLog.Log("in LoadImagUrl  4");
    }
    /// <summary>
    /// 分享
    /// </summary>
    /// <param name="title"></param>
    /// <param name="neirong"></param>
    public void XLShareDownLoad(string title, string neirong)
    {
        // Returns at once; the Java call happens after the icon download finishes.
        StartCoroutine(XLShareRoom(title, neirong));
    }
    /// <summary>
    /// 锤牛分享的
    /// </summary>
    /// <param name="Title"></param>
    /// <param name="NeiRong"></param>
    /// <returns></returns>
    private IEnumerator CNLoadImageUrl(string Title, string NeiRong)
    {
        DebugLog.Log("ShareIconURL:" + ShareIconURL);
        WWW www = new WWW(ShareIconURL);
        DebugLog.Log("进来了没有:" + ShareIconURL);
        yield return www;
        DebugLog.Log("进来了没有问题:" + ShareIconURL);
        byte[] btye = www.texture.EncodeToPNG();
        if (!System.IO.Directory.Exists(Application.persistentDataPath + "/ImageCache/"))
        {
            System.IO.Directory.CreateDirectory(Application.persistentDataPath + "/ImageCache/");
        }
        string Url = Application.persistentDataPath + "/ImageCache/";
        Url += @"Icon";
        DebugLog.Log("i试试咯" + btye.Length + "路径" + Url);
        System.IO.File.WriteAllBytes(Url, btye);
        DebugLog.Log("in LoadImagUrl 3");

        javaObject.Call("SharePicAndTxtCN", Url, DownLoadURL, Title, NeiRong, AppKeyCN, AppSecretCN);
        DebugLog.Log("in LoadImagUrl  4");
    }

    private IEnumerator CNShareRoom(string Title, string NeiRong)
    {
        DebugLog.Log("ShareIconURL:" + ShareIconURL);
        WWW www = new WWW(ShareIconURL);
        yield return www;
        byte[] btye = www.texture.EncodeToPNG();
        if (!System.IO.Directory.Exists(Application.persistentDataPath + "/ImageCache/"))
        {
            System.IO.Directory.CreateDirectory(Application.persistentDataPath + "/ImageCache/");
        }
        string Url = Application.persistentDataPath + "/ImageCache/";
        Url += @"Icon";
        System.IO.File.WriteAllBytes(Url, btye);
        DebugLog.Log("in LoadImagUrl 3" + DownLoadURL + Title + NeiRong);
        // Sends the same six arguments as CNLoadImageUrl; only the Java method name differs.
        javaObject.Call("ShareRoomCN", Url, DownLoadURL, Title, NeiRong, AppKeyCN, AppSecretCN);

        DebugLog.Log("in LoadImagUrl  4");
    }

    /// <summary>
    /// 锤牛分享
    /// </summary>
    /// <param name="title"></param>
    /// <param name="neirong"></param>
    public void CNShareDownLoad(string title, string neirong)
    {
        // Returns at once; ShareRoomCN is called after the icon download finishes.
        StartCoroutine(CNShareRoom(title, neirong));
    }

    public void CancelAuthorize()//取消分享
    {

    }

    /// <summary>
    /// 截屏分享
    /// </summary>
    public void SetPhoto()
    {

        // Screenshot share with type 0.
        EclipseSharePic(0);
    }
    /// <summary>
    /// 截屏
    /// </summary>
    /// <param name="mFileName">名称</param>
    /// <returns></returns>
    private IEnumerator CaptureByRect(string mFileName)
    {
        yield return new WaitForEndOfFrame();
        int width = Screen.width;
        int height = Screen.height;
        Texture2D screenShot = new Texture2D(width, height, TextureFormat.RGB24, false);
        screenShot.ReadPixels(new Rect(0, 0, width, height), 0, 0);
        screenShot.Apply();
        byte[] bytes = screenShot.EncodeToPNG();
        Destroy(screenShot);
        System.IO.File.WriteAllBytes(mFileName, bytes);
    }
    /// <summary>
    /// 可拼接字符串
    /// </summary>
    /// <param name="Title">分享图片下来链接排序 格式为 Client_shareTitle_1||Client_shareDesc||client_shareURL||Club_shareLogo</param>
    /// <param name="text"></param>
    public void ShareAuto(string Title, string text)
    {
        // Title goes into the Text parameter and text into Title, and the share type is 0.
        EclipseSharePicAndText(Title, text, 0);
    }
    /// <summary>
    /// 分享自己的连接去玩斗地主
    /// </summary>
    public void ShareUrl()
    {
        // Shares the two inspector strings with type 1.
        EclipseSharePicAndText(majiangLoad, majiangName, 1);
    }

    /// <summary>
    /// Downloads the large picture and writes it to disk without passing it on.
    /// </summary>
    private IEnumerator ShareBgPic()
    {
        WWW www = new WWW(ShareBigPicURL);
        yield return www;
        byte[] btye = www.texture.EncodeToPNG();
        string mFileName = Application.persistentDataPath + "/Icon";

        System.IO.File.WriteAllBytes(mFileName, btye);

    }
    //IOS分享大图
    public void IOSSharePic(int Type)
    {

        StartCoroutine(ShareIOSImage(Type));
    }
    /// <summary>
    /// Downloads the large picture and stores it as a PNG file; the Type argument is not read.
    /// </summary>
    private IEnumerator ShareIOSImage(int Type)
    {
        Debug.Log("开始下载图片");
        WWW www = new WWW(ShareBigPicURL);
        yield return www;
        byte[] btye = www.texture.EncodeToPNG();
        Debug.Log("下载完成");
        string mFileName = Application.persistentDataPath + "/Icon.png";

        System.IO.File.WriteAllBytes(mFileName, btye);

    }

    public void DownWeChat()
    {
        // Android goes through the Java share with type 0 and iPhone through the icon download;
        // other platforms, including the editor, do nothing.
        if (Application.platform == RuntimePlatform.Android)
        {
            EclipseSharePicAndText(majiangLoad, majiangName, 0);
        }
        else if (Application.platform == RuntimePlatform.IPhonePlayer)
        {
            IOSShareDownLoad(majiangLoad, majiangName);
        }
    }

    public void AndroidCaptureMoments()//截屏到朋友圈
    {
        // Screenshot share with type 1.
        EclipseSharePic(1);
    }
    public void AndroidCapture()//截屏到微信
    {
        // Screenshot share with type 0.
        EclipseSharePic(0);
    }
    private void OnDestroy()
    {
        // Clears the static reference, so later calls through Instance see null.
        if (Instance != null)
        {
            Instance = null;
        }
    }


    private void OnApplicationQuit()
    {
        // Resets FromClube to 0 and deletes Club_index when they exist, so the next launch does
        // not read the previous session's values.
        if (PlayerPrefs.HasKey("FromClube"))
        {
            PlayerPrefs.SetInt("FromClube", 0);//0数没有
        }
        if (PlayerPrefs.HasKey("Club_index"))
        {
            PlayerPrefs.DeleteKey("Club_index");
        }
    }

}

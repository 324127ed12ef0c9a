/*
 * Holds the signed-in player's profile and currency, and drives the client's session with the game
 * server: connecting, checking for app and resource updates, logging in and sending requests.
 * UserManager is a lazily created singleton that owns one User, the game, table and activity
 * managers, and a static NetConnector. Every request method builds a protobuf message, serialises
 * it into a MemoryStream, rewinds it and hands it to SendMsgToServer. Reply handlers such as
 * OnCheckUpdate, OnServerInfoNtf and User.UpdateUserInfo take server messages, store their fields
 * and raise the public Action callbacks. ConnectServer must run before any request is sent, and
 * Update has to be called repeatedly for the connection to be pumped.
 */
using UnityEngine;
using System.Collections.Generic;
using System.IO;
using System;
using Google.Protobuf;

/// <summary>
/// Player profile as last reported by the server; its fields change only through Init, updateCardID
/// and UpdateUserInfo, and are exposed through read-only properties.
/// </summary>
public class User
{
    private UInt64 userID = 0;
    private ProtocolCs.AvatarGender gender = ProtocolCs.AvatarGender.GenderNa;
    private string nickname = "";
    private string headIconUrl = "";
    private string phoneNum = "";
    private string uniqueId = "";

    private ProtocolCs.AvatarPlatForm platFormCurr = ProtocolCs.AvatarPlatForm.PlatNone;
    private ProtocolCs.AppId appIdCurr = ProtocolCs.AppId.None;

    private long diamond = 0;
    private long gold = 0;

    /// <summary>
    /// cardID and age are filled only by updateCardID and are not cleared by Init, so they survive
    /// ResetAllInfo.
    /// </summary>
    private string cardID = "";
    private int age = 0;

    public string CardID
    {
        get { return cardID; }
    }

    public int Age
    {
        get { return age; }
    }

    public UInt64 UserID
    {
        get { return userID; }
    }

    public ProtocolCs.AvatarGender Gender
    {
        get { return gender; }
    }

    public string Nickname
    {
        get { return nickname; }
    }

    public string HeadIconUrl
    {
        get { return headIconUrl; }
    }

    public string PhoneNum
    {
        get { return phoneNum; }
    }

    public string UniqueId
    {
        get { return uniqueId; }
    }

    public ProtocolCs.AvatarPlatForm PlatFormCurr
    {
        get { return platFormCurr; }
    }

    public ProtocolCs.AppId AppIdCurr
    {
        get { return appIdCurr; }
    }

    public long Diamond
    {
        get { return diamond; }
    }

    public long Gold
    {
        get { return gold; }
    }

    /// <summary>
    /// Returns every field except cardID and age to its empty or "none" value; the constructor
    /// calls it, and ResetAllInfo calls it before each login request.
    /// </summary>
    public void Init()
    {
        userID = 0;
        gender = ProtocolCs.AvatarGender.GenderNa;
        nickname = "";
        headIconUrl = "";
        phoneNum = "";
        uniqueId = "";
        platFormCurr = ProtocolCs.AvatarPlatForm.PlatNone;
        appIdCurr = ProtocolCs.AppId.None;
        diamond = 0;
        gold = 0;
    }
    public User()
    {
        Init();
    }

    /// <summary>
    /// Stores the verified ID card number and age from a real-name notification.
    /// </summary>
    public void updateCardID(ProtocolCs.avatar_realname_info_ntf verify)
    {
        cardID = verify.RealnameInfo.IdCard;
        age = verify.RealnameInfo.Age;
    }

    /// <summary>
    /// AvatarId is always taken, while the base and money sections are applied only when present,
    /// so a money-only notification leaves nickname and gender untouched.
    /// </summary>
    public void UpdateUserInfo(ProtocolCs.avatar_info_ntf ntf)
    {
        bool hasBaseInfo = false;
        bool hasMoneyInfo = false;
        userID = ntf.AvatarId;
        if (ntf.InfoBase != null)
        {
            hasBaseInfo = true;
            // Enum values are cast only inside the accepted ranges (gender 0–2, platform 0–4, app
            // id 0–1); an out-of-range value such as gender 5 keeps the previous setting instead
            // of producing an undefined enum value.
            if (ntf.InfoBase.Gender >= 0 && ntf.InfoBase.Gender < (int)ProtocolCs.AvatarGender.GenderCount)
                gender = (ProtocolCs.AvatarGender)ntf.InfoBase.Gender;
            nickname = ntf.InfoBase.NickName;
            headIconUrl = ntf.InfoBase.HeadUrl;
            phoneNum = ntf.InfoBase.PhoneNum;
            uniqueId = ntf.InfoBase.UniqueId;
            if (ntf.InfoBase.PlatformCurr >= 0 && ntf.InfoBase.PlatformCurr < (int)ProtocolCs.AvatarPlatForm.PlatCount)
                platFormCurr = (ProtocolCs.AvatarPlatForm)ntf.InfoBase.PlatformCurr;
            if (ntf.InfoBase.AppIdCurr >= 0 && ntf.InfoBase.AppIdCurr < (int)ProtocolCs.AppId.Count)
                appIdCurr = (ProtocolCs.AppId)ntf.InfoBase.AppIdCurr;
        }
        if (ntf.InfoMoney != null)
        {
            hasMoneyInfo = true;
            diamond = ntf.InfoMoney.Diamond;
            gold = ntf.InfoMoney.Gold;
        }

        // Callbacks fire only after both sections are stored, base before money, so a handler for
        // either one sees the fully updated user.
        if (hasBaseInfo == true && UserManager.GetInstance().OnUserInfoBaseNotify != null)
            UserManager.GetInstance().OnUserInfoBaseNotify();

        if (hasMoneyInfo == true && UserManager.GetInstance().OnUserInfoMoneyNotify != null)
            UserManager.GetInstance().OnUserInfoMoneyNotify();
    }
}

/// <summary>
/// MonoBehaviour singleton: the first access looks for an existing component of type T in the scene
/// and, if there is none, creates a GameObject holding one and marks it DontDestroyOnLoad so it
/// persists across scene loads.
/// </summary>
public class Singleton<T> : MonoBehaviour where T : MonoBehaviour
{
    private static T instance;
    private static object lockObject = new object();

    public static T Instance
    {
        get
        {
            // The lock makes the check-and-create step run for one caller at a time.
            lock(lockObject)
            {
                if (instance == null)
                {
                    instance = (T)FindObjectOfType(typeof(T));

                    // When more than one T already exists, the first one found is returned as is
                    // and no new object is created.
                    if (FindObjectsOfType(typeof(T)).Length > 1)
                    {
                        return instance;
                    }

                    if (instance == null)
                    {
                        GameObject singleton = new GameObject("(Singleton) " + typeof(T).ToString());
                        instance = singleton.AddComponent<T>();
                        DontDestroyOnLoad(singleton);
                    }
                }
                return instance;
            }
        }
    }
}

public class UserManager
{
    /// <summary>
    /// Sole instance, created on the first GetInstance call.
    /// </summary>
    private static UserManager userManager;

    private ProtocolCs.AppId app_Id = ProtocolCs.AppId.None;
    private string currVersion = "";
    private string dllVersion = "";
    private string appKeyWeixin = "";
    private string appSecretWeixin = "";
    private string appDownLoadUrl = "";
    private string shareIcon = "";
    private string shareImage = "";

    /// <summary>
    /// Static, so the connection is shared regardless of instance; it is null before ConnectServer
    /// and after ReConnectServer.
    /// </summary>
    private static NetConnector mainConnection = null;

    private bool serverKick = false;

    private bool hasCheckUpdate = false;
    private bool canAutoLogin = false;
    /// <summary>
    /// canUpdate gates the pumping of the connection in Update; the other flags are only stored
    /// here and read or written through their properties.
    /// </summary>
    private bool canUpdate = true;
    private float keepLiveTime = 0;

    private User user_self = null;

    /// <summary>
    /// Identity replayed by UserLoginAutoReq; it is set only through the properties below, so it
    /// must be filled before AutoReLogin is called.
    /// </summary>
    private UInt64 autoReloginUid = 0;
    private string autoReloginUniqueId = "";
    private string autoReloginPhoneNum = "";
    /// <summary>
    /// Timeout passed to the waiting dialog that ConnectServer shows.
    /// </summary>
    public static int netTimeOutInSec = 6;

    private GameManager game_mgr = null;
    private GameTable gameTable;
    private ActivityManager activity_mgr = null;

    private String rollNoticeDefault = "";
    private String rollNotice = "";
    private List<ProtocolCs.notice_info> noticeList;
    /// <summary>
    /// Callbacks for UI code; UpdateUserInfo raises the two user-info ones and checks each for null
    /// first.
    /// </summary>
    public Action OnLogin;
    public Action OnUserInfoBaseNotify;
    public Action OnUserInfoMoneyNotify;
    public Action GongGao;
    public Action OnNoticeNtf;
    public Action OnNoticAck;
    public Action<int> OnSanXiaoTableCreate;
    public Action<int> OnSanXiaoTableEnter;
    public Action OnSanXiaoTableLeave;
    public Action<List<int>> OnSanXiaoTableUserDataChanged;
    public Action OnSanXiaoTableGameDataChanged;
    public Action<int> OnSanXiaoTableUserLeaveChanged;
    public Action<ProtocolCs.sanxiao_game_result_ntf> OnSanXiaoTableResultDataChange;
    public Action OnTableCreatorLeave;
    public Action ShiMinAction;

    public ProtocolCs.AppId App_Id 
    { 
        get { return app_Id; } 
    }

    public string CurrVersion
    {
        get { return currVersion; }
    }

    public string DllVersion
    {
        get { return dllVersion; }
    }

    public string AppKeyWeixin 
    {
        get { return appKeyWeixin;  }
        set { appKeyWeixin = value; }
    }

    public string AppSecretWeixin 
    {
        get { return appSecretWeixin; }
        set { appSecretWeixin = value; }
    }

    public string AppDownLoadUrl
    {
        get { return appDownLoadUrl; }
    }

    public string ShareIcon
    {
        get { return shareIcon; }
    }

    public string ShareImage
    {
        get { return shareImage; }
    }

    public NetConnector MainConnection
    {
        get { return mainConnection; }
    }

    public bool ServerKick
    {
        get { return serverKick; }
        set { serverKick = value; }
    }

    public bool HasCheckUpdate
    {
        get { return hasCheckUpdate; }
        set { hasCheckUpdate = value; }
    }

    public bool CanAutoLogin
    {
        get { return canAutoLogin; }
        set { canAutoLogin = value; }
    }

    public bool CanUpdate
    {
        get { return canUpdate; }
        set { canUpdate = value; }
    }

    public User User_self
    {
        get { return user_self; }
    }

    public UInt64 AutoReloginUid
    {
        get { return autoReloginUid; }
        set { autoReloginUid = value; }
    }

    public string AutoReloginUniqueId
    {
        get { return autoReloginUniqueId; }
        set { autoReloginUniqueId = value; }
    }


    public string AutoReloginPhoneNum
    {
        get { return autoReloginPhoneNum; }
        set { autoReloginPhoneNum = value; }
    }
    public GameManager Game_mgr
    {
        get { return game_mgr; }
    }

    public GameTable GameTable
    {
        get { return gameTable; }
    }
    public ActivityManager Activity_mgr
    {
        get { return activity_mgr; }
    }

    public string RollNoticeDefault
    {
        get { return rollNoticeDefault; }
    }
    public String RollNotice
    {
        get { return rollNotice; }
        set { rollNotice = value; }
    }
    public List<ProtocolCs.notice_info> NoticeList
    {
        get
        {
            return noticeList;
        }
        set
        {
            noticeList = value;
        }
    }

    /// <summary>
    /// Lazily creates the instance on the first call, without locking.
    /// </summary>
    public static UserManager GetInstance()
    {
        if (userManager == null)
            userManager = new UserManager();

        return userManager;
    }

    /// <summary>
    /// Escape, which Unity also reports for the Android back button, opens the exit confirmation.
    /// The connector's Update is called only while a connection exists and canUpdate is true, so
    /// setting CanUpdate to false stops those calls and the keep-alive sent every XinTiaoTime seconds.
    /// </summary>
    public void Update()
    {
        if (Input.GetKeyUp(KeyCode.Escape))
        {
            TryExitGame();
        }
        if (mainConnection != null && canUpdate)
        {
            mainConnection.Update();
            keepLiveTime += Time.deltaTime;
            if (keepLiveTime >= CommonText.XinTiaoTime)
            {
                keepLiveTime = 0;
                KeepLiveReq();
            }
        }
    }

    /// <summary>
    /// Reads the app id and version from AppStart and creates the owned User and managers, so these
    /// are set as soon as GetInstance returns.
    /// </summary>
    private UserManager()
    {
        app_Id = (ProtocolCs.AppId)AppStart.clientAppId;
        currVersion = AppStart.currVersion;
        user_self = new User();
        game_mgr = new GameManager();
        activity_mgr = new ActivityManager();
        gameTable = new GameTable();
    }

    /// <summary>
    /// Replaces mainConnection with a new connector and starts an asynchronous connect behind a
    /// waiting dialog. The previous connector is not closed here; ReConnectServer closes it first.
    /// </summary>
    public void ConnectServer()
    {
        Dialog.ShowWaiteForDlg(3, UserManager.netTimeOutInSec, 0, null);
        DebugLog.Log("开始连接游戏服务器...");
        mainConnection = new NetConnector(new NetHandler());
        mainConnection.ConnectAsync(AppStart.gameServerHost, AppStart.gameServerPort);
    }

    /// <summary>
    /// Closes and drops the current connection, then waits for the player to confirm before
    /// ConnectServer opens a new one; SendMsgToServer drops any send made in between.
    /// </summary>
    public void ReConnectServer()
    {
        if (mainConnection!=null)
        {
            mainConnection.Close();
            mainConnection = null;
        }
        Dialog.ShowMessage("网络不佳，重新连接服务器", null, ConnectServer, Dialog.DialogButton.OK);
    } 
    public void AutoReLogin()
    {
        UserLoginAutoReq();
    }

    /// <summary>
    /// Timeout callback for the waiting dialogs of the check-update, login, real-name, notice and
    /// table requests, so a timed-out request ends in a reconnect.
    /// </summary>
    public void OnNetTimeOut()
    {
        ReConnectServer();
    }

    /// <summary>
    /// Stores the WeChat app key and secret, then takes one of three paths. A forced update shows a
    /// dialog whose OK goes to OnDownLoadApp, and nothing is loaded here. Otherwise the listed
    /// resource bundles are downloaded when the list is non-empty and the build is not local. In
    /// every other case, including a missing UpdateInfo, the bundles already on the device are
    /// loaded.
    /// </summary>
    public void OnCheckUpdate(ProtocolCs.check_update_ack stAck)
    {
        hasCheckUpdate = true;
        appKeyWeixin = stAck.AppKeyWeixin;
        appSecretWeixin = stAck.AppSecretWeixin;

        if (stAck.UpdateInfo != null)
        {
            // An update that is needed but not forced falls through to the resource branch.
            if (stAck.UpdateInfo.NeedUpdate == true && stAck.UpdateInfo.ForceUpdate == true)
            {
                Dialog.ShowMessage("有新版本的客户端，\n请点击前往下载更新最新版本！", null, OnDownLoadApp, Dialog.DialogButton.OK, null, Dialog.DialogEffect.None);
            }
            else
            {
                if (stAck.UpdateInfo.ResUpdList.Count > 0 && AppStart.isLocal == false)
                {
                    AppABInit.Instance.ABDownLoad(stAck.UpdateInfo.ResUpdList);
                }
                else
                {
                    AppABInit.Instance.ABLoad();
                }

            }
        }
        else
        {
            AppABInit.Instance.ABLoad();
        }
    }

    /// <summary>
    /// Copies the share and download URLs into this manager and into LoginByWeChat's static fields.
    /// </summary>
    public void OnServerInfoNtf(ProtocolCs.server_common_info_ntf stNtf)
    {
        appDownLoadUrl = stNtf.ShareDownload;
        shareIcon = stNtf.ShareIcon;
        shareImage = stNtf.ShareImage;

        LoginByWeChat.ShareIconURL = shareIcon;
        LoginByWeChat.ShareBigPicURL = shareImage;
        LoginByWeChat.DownLoadURL = appDownLoadUrl;
    }


    public void UpdateUserSelfCardId(ProtocolCs.avatar_realname_info_ntf info)
    {
        user_self.updateCardID(info);
    }


    /// <summary>
    /// Clears the profile (except card id and age) and resets the game table. Each login request
    /// calls this first, so data from a previous account cannot carry into the new session.
    /// </summary>
    public void ResetAllInfo()
    {
        user_self.Init();
        ResetGameInfo();
    }

    public void ResetGameInfo()
    {
        if (gameTable != null)
        {
            gameTable.Reset();
        }
    }

    /// <summary>
    /// Reports the client version, app id and platform, plus the locally stored version of each
    /// bundle named in AppABInit.strABArray, which the server answers with the check-update reply
    /// handled by OnCheckUpdate.
    /// </summary>
    public void UserCheckUpdateReq()
    {
        Dialog.ShowWaiteForDlg(1, CommonText.ConnectTime, (int)CS_CMD_ID.DEF_CMD_CS_CHECK_UPDATE_ACK, OnNetTimeOut);

        ProtocolCs.check_update_req stReq = new ProtocolCs.check_update_req();
        stReq.ClientVersionCurr = currVersion;
        stReq.AppIdCurr = (int)app_Id;
        stReq.PlatformCurr = (int)GetPlatFormCurr();
        for (int i = 0; i < AppABInit.strABArray.Length; i++)
        {
            ProtocolCs.res_update_info resInfo = new ProtocolCs.res_update_info();
            // Bundle names are lower-cased for both the PlayerPrefs key and the reported name; a
            // bundle never recorded reads as 0, because PlayerPrefs.GetInt defaults to 0.
            resInfo.ResVersion = PlayerPrefs.GetInt(AppABInit.strABArray[i].ToLower());
            resInfo.ResName = AppABInit.strABArray[i].ToLower();
            stReq.ResLocalInfoList.Add(resInfo);
        }

        // WriteTo leaves the stream positioned at its end; rewinding to 0 lets a reader start at
        // the first byte. The request methods below follow the same steps.
        MemoryStream stream = new MemoryStream();
        stReq.WriteTo(stream);
        stream.Position = 0;

        UserManager.GetInstance().SendMsgToServer(CS_CMD_ID.DEF_CMD_CS_CHECK_UPDATE_REQ, stream);
    }

    /// <summary>
    /// WeChat login, type 2: sends the platform open id, profile and unique id with AvatarId 0 and
    /// AutoLogin false.
    /// </summary>
    public void UserLoginWeixinReq(string openid, string user_name, string nick_name, string head_url, int gender, 
                                    ProtocolCs.AvatarPlatForm platform,string uniqueId)
    {
        Dialog.ShowWaiteForDlg(1, CommonText.ConnectTime, (int)CS_CMD_ID.DEF_CMD_CS_AVATAR_LOGIN_ACK, OnNetTimeOut);
        DebugLog.Log("微信请求登陆");
        ResetAllInfo();

        ProtocolCs.login_req stLogin = new ProtocolCs.login_req();
        stLogin.ClientVersionCurr = currVersion;
        stLogin.AvatarId = 0;
        stLogin.LoginType = 2;
        stLogin.Gender = gender;
        stLogin.PlatformCurr = (int)platform;
        stLogin.NickName = user_name;
        stLogin.NickName = nick_name;
        stLogin.OpenId = openid;
        stLogin.UniqueId = uniqueId;
        stLogin.HeadUrl = head_url;
        stLogin.AppIdCurr = (int)app_Id;
        stLogin.AutoLogin = false;

        MemoryStream stStream = new MemoryStream();
        stLogin.WriteTo(stStream);
        stStream.Position = 0;

        UserManager.GetInstance().SendMsgToServer(CS_CMD_ID.DEF_CMD_CS_AVATAR_LOGIN_REQ, stStream);
    }

    /// <summary>
    /// Temporary-account login, type 1: only the given avatar id identifies the player; no open id
    /// or unique id is sent.
    /// </summary>
    public void UserLoginTmpReq(UInt64 uid)
    {
        Dialog.ShowWaiteForDlg(1, CommonText.ConnectTime, (int)CS_CMD_ID.DEF_CMD_CS_AVATAR_LOGIN_ACK, OnNetTimeOut);
        ResetAllInfo();

        ProtocolCs.login_req stLogin = new ProtocolCs.login_req();

        stLogin.AppIdCurr = (int)app_Id;
        stLogin.ClientVersionCurr = currVersion;
        stLogin.PlatformCurr = (int)GetPlatFormCurr();

        stLogin.AvatarId = uid;
        stLogin.LoginType = 1;
        stLogin.AutoLogin = false;

        MemoryStream stStream = new MemoryStream();
        stLogin.WriteTo(stStream);
        stStream.Position = 0;

        UserManager.GetInstance().SendMsgToServer(CS_CMD_ID.DEF_CMD_CS_AVATAR_LOGIN_REQ, stStream);
    }

    /// <summary>
    /// Sends the entered ID card number for real-name verification.
    /// </summary>
    public void avatarRealNameReq(string idcard)
    {

        Dialog.ShowWaiteForDlg(1, CommonText.ConnectTime, (int)CS_CMD_ID.DEF_CMD_CS_AVATAR_REALNAME_VERIFY_ACK, OnNetTimeOut);

        ProtocolCs.avatar_realname_verify_req stLogin = new ProtocolCs.avatar_realname_verify_req();


        ProtocolCs.avatar_info_realname realname = new ProtocolCs.avatar_info_realname();
        realname.IdCard = idcard;


        stLogin.RealnameInfo = realname;

        MemoryStream stStream = new MemoryStream();
        stLogin.WriteTo(stStream);
        stStream.Position = 0;

        UserManager.GetInstance().SendMsgToServer(CS_CMD_ID.DEF_CMD_CS_AVATAR_REALNAME_VERIFY_REQ, stStream);
    }

    /// <summary>
    /// Automatic re-login, type 0 with AutoLogin true, replaying autoReloginUid and
    /// autoReloginUniqueId.
    /// </summary>
    public void UserLoginAutoReq()
    {
        Dialog.ShowWaiteForDlg(1, CommonText.ConnectTime, (int)CS_CMD_ID.DEF_CMD_CS_AVATAR_LOGIN_ACK, OnNetTimeOut);
        ResetAllInfo();

        ProtocolCs.login_req stLogin = new ProtocolCs.login_req();
        stLogin.ClientVersionCurr = currVersion;
        stLogin.PlatformCurr = (int)GetPlatFormCurr();
        stLogin.AppIdCurr = (int)app_Id;
        stLogin.AvatarId = autoReloginUid;
        stLogin.LoginType = 0;
        stLogin.UniqueId = autoReloginUniqueId;
        stLogin.AutoLogin = true;

        MemoryStream stStream = new MemoryStream();
        stLogin.WriteTo(stStream);
        stStream.Position = 0;

        UserManager.GetInstance().SendMsgToServer(CS_CMD_ID.DEF_CMD_CS_AVATAR_LOGIN_REQ, stStream);
    }

    public void UserNoticeGetReq()
    {
        Dialog.ShowWaiteForDlg(1, CommonText.ConnectTime, (int)CS_CMD_ID.DEF_CMD_CS_AVATAR_NOTICE_GET_ACK, OnNetTimeOut);

        ProtocolCs.notice_get_req notice = new ProtocolCs.notice_get_req();
        MemoryStream stStream = new MemoryStream();
        notice.WriteTo(stStream);
        stStream.Position = 0;

        UserManager.GetInstance().SendMsgToServer(CS_CMD_ID.DEF_CMD_CS_AVATAR_NOTICE_GET_REQ, stStream);
    }

    /// <summary>
    /// Requests a new match-three table of the given type, carried inside game_mode_sanxiao.
    /// </summary>
    public void TableCreate(int Type)
    {
        Dialog.ShowWaiteForDlg(1, CommonText.ConnectTime, (int)CS_CMD_ID.DEF_CMD_CS_GAME_SANXIAO_TABLE_CREATE_ACK, OnNetTimeOut);
        ProtocolCs.game_sanxiao_create_req req = new ProtocolCs.game_sanxiao_create_req();
        ProtocolCs.game_mode_sanxiao mode = new ProtocolCs.game_mode_sanxiao();
        mode.GameSanxiaoType = Type;
        req.GameMode = mode;
        MemoryStream stStream = new MemoryStream();
        req.WriteTo(stStream);
        stStream.Position = 0;

        UserManager.GetInstance().SendMsgToServer(CS_CMD_ID.DEF_CMD_CS_GAME_SANXIAO_TABLE_CREATE_REQ, stStream);
    }

    /// <summary>
    /// Keep-alive ping with an empty message. Unlike the other requests it shows no waiting dialog,
    /// so it neither blocks the UI nor triggers the timeout reconnect.
    /// </summary>
    public void KeepLiveReq()
    {
        ProtocolCs.keep_live_req stReq = new ProtocolCs.keep_live_req();

        MemoryStream stStream = new MemoryStream();
        stReq.WriteTo(stStream);
        stStream.Position = 0;

        UserManager.GetInstance().SendMsgToServer(CS_CMD_ID.DEF_CMD_CS_KEEPLIVE_REQ, stStream);
    }

    public void TryExitGame()
    {
        Dialog.ShowMessage("确定要退出游戏吗？", null, OnExitGame, Dialog.DialogButton.OKCancel, CommonText.cancel);
    }

    public void OnExitGame()
    {
        Application.Quit();
    }

    /// <summary>
    /// Logs the download URL stored by OnServerInfoNtf.
    /// </summary>
    private void OnDownLoadApp()
    {
        DebugLog.Log(string.Format("Download app from url [{0}]", UserManager.GetInstance().AppDownLoadUrl));
    }

    /// <summary>
    /// Maps the Unity runtime to the protocol platform. The Windows player and editor count as PC,
    /// and the macOS editor counts as iOS. Any other runtime, such as a Linux or WebGL build,
    /// reports PlatNone.
    /// </summary>
    public ProtocolCs.AvatarPlatForm GetPlatFormCurr()
    {
        if (Application.platform == RuntimePlatform.WindowsPlayer)
        {
            return ProtocolCs.AvatarPlatForm.PlatPc;
        }
        else if (Application.platform == RuntimePlatform.WindowsEditor)
        {
            return ProtocolCs.AvatarPlatForm.PlatPc;
        }
        else if (Application.platform == RuntimePlatform.Android)
        {
            return ProtocolCs.AvatarPlatForm.PlatAndroid;
        }
        else if (Application.platform == RuntimePlatform.IPhonePlayer || Application.platform == RuntimePlatform.OSXEditor)
        {
            return ProtocolCs.AvatarPlatForm.PlatIos;
        }

        return ProtocolCs.AvatarPlatForm.PlatNone;
    }

    /// <summary>
    /// Single exit point for requests: it logs the command, and when there is no connection it logs
    /// an error and drops the message without a retry.
    /// </summary>
    public void SendMsgToServer(CS_CMD_ID iCmdId, MemoryStream stStream) 
    {
        DebugLog.Log("send cmd: " + iCmdId);
        if (mainConnection == null)
        {
            DebugLog.LogError("send fail, mainConnection is null");
            return;
        }
        mainConnection.SendData((int)iCmdId, stStream);
    }

}

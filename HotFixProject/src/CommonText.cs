/*
 * Static helpers shared across scenes: a chat phrase table, support account strings and session
 * flags, a per-club mode value kept in a small text file under the persistent data path, phone
 * login values in PlayerPrefs, Android camera viewport fitting, server-time conversion, and
 * great-circle distance plus compass bearing between coordinates. Most members are static fields
 * that other code reads or writes directly, and the MonoBehaviour's Awake resets a subset of them
 * to their starting values. GetDistance takes raw degrees. getAngle needs two MyLatLng values,
 * whose constructor precomputes the radians and radii it uses.
 */
using UnityEngine;
using UnityEngine.UI;
using System;
using ProtocolCs;
using System.Collections.Generic;
using UnityEngine.EventSystems;
using System.IO;
using System.Text;
//常用工具
public class CommonText : MonoBehaviour
{
    public static int PokerTypeLoad;

    /// <summary>
    /// Attaches an EventTrigger if the object lacks one, then appends a new entry for the event
    /// type; calling it twice for the same type adds two entries, so both actions fire.
    /// </summary>
    public static void AddTriggersListener(GameObject obj, EventTriggerType eventType,UnityEngine.Events.UnityAction<BaseEventData> action)
    {
        EventTrigger eventTrigger = obj.GetComponent<EventTrigger>();
        if (eventTrigger == null)
        {
            obj.AddComponent<EventTrigger>();
            eventTrigger = obj.GetComponent<EventTrigger>();
        }

        if (eventTrigger.triggers.Count == 0)
        {
            eventTrigger.triggers = new System.Collections.Generic.List<EventTrigger.Entry>();
        }

        EventTrigger.Entry entry = new EventTrigger.Entry();
        entry.eventID = eventType;
        entry.callback.AddListener(action);

        eventTrigger.triggers.Add(entry);
    }

    public static string[] mCommonText = new string[] { "快点啊，等的我花儿都谢了", "和你合作真是太愉快了", "喔，糟了", "喂，你这么牛叉，你家人知道吗", "无胜利，毋宁死", "别吵了别吵了，专心玩游戏吧", "不要走决战到天亮" };


    public static float SizeX = 0.325429f;

    public static float SizeY = 0.222092f;

    public static float SizeZ = 0.431984f;

    public static string KeFuWeiXin = "support_wechat_01";

    public static string KeFuPingQuan = "support_account_01";

    public static bool IsJieFuPQ = false;

    /// <summary>
    /// 第一次启动
    /// </summary>
    public static bool FirstInAPP = true;

    public static int ConnectTime =6;
    //是否是请求登陆
    public static bool FormLogin = false;

    public static float XinTiaoTime = 20;

    /// <summary>
    /// Sphere radius in metres used by GetDistance; Awake writes the same value back.
    /// </summary>
    private static double EARTH_RADIUS = 6378137;

    /// <summary>
    /// Holds one coordinate in several forms: degree, minute and second parts, the raw degrees,
    /// radians, and two radii that getAngle uses to scale offsets.
    /// </summary>
    public class MyLatLng
    {
        public MyLatLng(double longitude, double latitude)
        {
            // Degrees, minutes and seconds come from truncation toward zero, so negative inputs
            // give negative parts; e.g. 116.5 gives 116, 30 and 0.
            m_LoDeg = (int)longitude;
            m_LoMin = (int)((longitude - m_LoDeg) * 60);
            m_LoSec = (longitude - m_LoDeg - ((double)m_LoMin / 60)) * 3600;

            m_LaDeg = (int)latitude;
            m_LaMin = (int)((latitude - m_LaDeg) * 60);
            m_LaSec = (latitude - m_LaDeg - ((double)m_LaMin / 60)) * 3600;
            m_Longitude = longitude;
            m_Latitude = latitude;
            m_RadLo = longitude * Math.PI / 180;
            m_RadLa = latitude * Math.PI / 180;
            // Ec blends from Rc at latitude 0 to Rj at latitude 90, and Ed is that radius times
            // cos(latitude), the radius of the latitude circle; at latitude 45, Ec = 6356725 +
            // 21412 × 0.5 = 6367431.
            Ec = Rj + (Rc - Rj) * (90 - m_Latitude) / 90;
            Ed = Ec * Math.Cos(m_RadLa);
        }

        public double m_LoDeg;

        public double m_LoMin;

        public double m_LoSec;

        public double m_LaDeg;

        public double m_LaMin;

        public double m_LaSec;

        public double m_Longitude;

        public double m_Latitude;

        public double m_RadLo;

        public double m_RadLa;

        public double Ec;

        public double Ed;

        public static double Rc = 6378137;

        public static double Rj = 6356725;
    }

    public enum gameType
    {
        pinSanZhang = 0,
        LuanPingMaJiang = 1,
        TuiDaohu = 2,
        DianPaoHu = 3,
        PingQuan = 4,
        FengNing = 5,
        DouDiZhu = 6,
        PaoDeKuai = 7,
        BanCheng = 8,
        NanNing = 9,
    }

    //分享战绩的时候复制文字给的分割
    public static string KongGe = "\r";
    //分享战绩的时候复制文字给的分割
    public static string HuangHan = "\n";

    public static string CopySucess = "复制战绩成功,请到微信粘贴";
    //推到胡是否显示手牌
    public static bool MJShowHand = true;
    //文字哩面的分割线
    public static string HuaXian = "----------";
    //复制致文字战绩的名称
    public static string FuzhiZhanJiName = "复制文字战绩";
    //从战绩回放退出哦房间
    public static bool OutByPlayBack = false;
    //牌友圈回放
    public static bool PaiYouPlayBack = false;

    static string pathone = Application.persistentDataPath + "/";
    /// <summary>
    /// Returns the field after the first '|' on the first line of the club's file, which
    /// SetModeValue writes as '|' followed by the id; with no file it returns "-1". An id that
    /// itself contains '|' reads back only up to that character.
    /// </summary>
    public static string GetClubModeValue(string clubName)
    {
        string ModeID = "-1";
        if(File.Exists(pathone + clubName))
        {
            ModeID = File.ReadAllLines(pathone + clubName, Encoding.UTF8)[0].Split('|')[1];
        }
        return ModeID;
    }
    /// <summary>
    /// Both branches build the same text, so the file ends up holding just '|' plus the id, and any
    /// earlier content is replaced.
    /// </summary>
    public static void SetModeValue(string clubName, string ModeId)
    {
        string value = string.Empty;
        //文件存在更改
        if (File.Exists(pathone + clubName))
        {
            File.Delete(pathone + clubName);
            value += "|";
            value += ModeId;
        }
        //文件不存在创建
        else
        {
            value = string.Empty;
            value += "|";
            value += ModeId;
        }
        File.WriteAllText(pathone + clubName, value);
    }
    /// <summary>
    /// On Android only, letterboxes the main camera when height/width is above 9/16 but no more
    /// than 1, and gives the other two cameras fixed rects; otherwise all three fill the screen.
    /// Cameras named Main Camera, Camera and HandCardCam must exist in the scene, or GetComponent
    /// is called on null.
    /// </summary>
    public static void SetCamera()
    {

        if (Application.platform != RuntimePlatform.Android)
            return;

        float fX = Screen.width;
        float fY = Screen.height;
        float fRate = 9f / 16f;
        float fCur = fY / fX;
        if (fCur > fRate && fCur <= 1)
        {
            // Fraction of the screen height that a 16:9 area needs: on 1920×1200, fCur = 0.625, so
            // fCurHeight = 0.5625 × 1920 / 1200 = 0.9, which becomes 0.913 after the offset and is
            // truncated to 0.91; the rect then starts at y = 0.045 to centre it.
            float fCurHeight = fRate * fX / fY;
            if (fCurHeight != 1)
            {
                fCurHeight += 0.013f;

                //取小数点后两位（四舍五入问题）
                fCurHeight = ((int)(fCurHeight * 100)) / 100f;
            }
            GameObject.Find("Main Camera").GetComponent<Camera>().rect = new Rect(0, (1 - fCurHeight) / 2, 1, fCurHeight);
            GameObject.Find("Camera").GetComponent<Camera>().rect = new Rect(0, 0.12f, 1, 0.76f);
            GameObject.Find("HandCardCam").GetComponent<Camera>().rect = new Rect(0, 0.12f, 1, 0.66f);
            return;
        }

        GameObject.Find("Main Camera").GetComponent<Camera>().rect = new Rect(0, 0, 1, 1);
        GameObject.Find("Camera").GetComponent<Camera>().rect = new Rect(0, 0, 1, 1);
        GameObject.Find("HandCardCam").GetComponent<Camera>().rect = new Rect(0, 0, 1, 1);
    }


    public static void SetTexture(string TextureName, Image image)
    {
        Sprite sp = LoadedObject.getSpriteCommon(TextureName);
        image.overrideSprite = sp;
    }

    //保存手机号和验证码到本地
    public static void SavePhone(string PhoneId, string YanZhenID, string LoginTime)
    {
        PlayerPrefs.SetString("PhoneNumber", PhoneId);
        PlayerPrefs.SetString("verify_code", YanZhenID);
        PlayerPrefs.SetString("PhoneTime", LoginTime);
    }
    //删除验证码和登录时间
    public static void DelectPhone()
    {
        // Only the code and the time are removed; PhoneNumber stays stored.
        PlayerPrefs.DeleteKey("verify_code");
        PlayerPrefs.DeleteKey("PhoneTime");
    }
    //长牛标识符
    public static bool CanShareCN()
    {
        // True whenever the key exists, whatever value it holds.
        if (PlayerPrefs.HasKey("ChuiNiu"))
        {
            return true;
        }
        else
        {
            return false;
        }
    }

    public static bool QieHuanZhangHao = false;
    /// <summary>
    /// Static fields survive scene changes, so each time this component wakes it restores these to
    /// their initial values and clears openID; PokerTypeLoad, FirstInAPP, IsJieFuPQ,
    /// QieHuanZhangHao and the other flags keep their current values.
    /// </summary>
    void Awake()
    {
        XinTiaoTime = 20;
        EARTH_RADIUS = 6378137;
        ConnectTime =6;
        mCommonText = new string[] { "快点啊，等的我花儿都谢了", "和你合作真是太愉快了", "喔，糟了", "喂，你这么牛叉，你家人知道吗", "无胜利，毋宁死", "别吵了别吵了，专心玩游戏吧", "不要走决战到天亮" };
        SizeX = 0.325429f;
        SizeY = 0.222092f;
        SizeZ = 0.431984f;
        //请求登陆
        FormLogin = false;
        openID = "";
    }
    //系统微信的openid：
    public static string openID = "";
    //时间转换
    public static DateTime GetTimeBack(long TableTime)
    {
        string datetime = TableTime.ToString();
        DateTime dt = System.TimeZone.CurrentTimeZone.ToLocalTime(new System.DateTime(1970, 1, 1));
        DateTime thatTime = dt.AddSeconds(double.Parse(datetime));
        //非Windows平台中需要补时差
        if (Application.platform != RuntimePlatform.WindowsEditor && Application.platform != RuntimePlatform.WindowsPlayer)
        {
            thatTime = thatTime.AddHours(8);
        }
        return thatTime;
    }
    //结算时间判断
    public static bool TimeResult(long TableTime)
    {
        string datetime = TableTime.ToString();
        DateTime dt = System.TimeZone.CurrentTimeZone.ToLocalTime(new System.DateTime(1970, 1, 1));
        DateTime thatTime = dt.AddSeconds(double.Parse(datetime));
        DateTime timeNow = System.DateTime.Now;
        //非Windows平台中需要补时差
        if (Application.platform != RuntimePlatform.WindowsEditor && Application.platform != RuntimePlatform.WindowsPlayer)
        {
            thatTime = thatTime.AddHours(8);
            timeNow = System.DateTime.Now.AddHours(8);
        }
        //房卡时间千万不能超过己方的时间
        if ((thatTime - timeNow).TotalSeconds < 0)
        {
            return true;
        }
        else
        {
            return false;
        }
    }

    //两次对比查看距离
    public static double GetDistance(double lat1, double lng1, double lat2, double lng2)
    {
        double radLat1 = rad(lat1);
        double radLat2 = rad(lat2);
        double a = radLat1 - radLat2;
        double b = rad(lng1) - rad(lng2);
        double result = 2 * Math.Asin(Math.Sqrt(Math.Pow(Math.Sin(a / 2), 2) + Math.Cos(radLat1) * Math.Cos(radLat2) * Math.Pow(Math.Sin(b / 2), 2))) * EARTH_RADIUS;
        return result;
    }

    /// <summary>
    /// Degrees to radians, using Unity's float Mathf.PI.
    /// </summary>
    public static double rad(double d)
    {
        return d * Mathf.PI / 180.0;
    }
    /// <summary>
    /// 获取A到B的角度 返回值为度
    /// </summary>
    /// <param name="A"></param>
    /// <param name="B"></param>
    /// <returns></returns>
    public static double getAngle(MyLatLng A, MyLatLng B)
    {
        // x and y are the east and north offsets scaled by A's radii, and atan(|x/y|) gives a 0 to
        // 90 degree angle from the north–south line; the branches below turn it into a clockwise
        // bearing from north according to the quadrant.
        double x, y, z;
        x = (B.m_RadLo - A.m_RadLo) * A.Ed;
        y = (B.m_RadLa - A.m_RadLa) * A.Ec;

        double angle = 0.0;
        angle = Math.Atan(Math.Abs(x / y)) * 180 / Math.PI;
        z = B.m_Longitude - A.m_Longitude;
        double h = B.m_Latitude - A.m_Latitude;
        // East and south of A, or due east: 180 − angle, so due east gives 90 − 90 + 90 = 90. Due
        // south has z = 0 and angle 0, so it takes the next branch and gives 180. West and north
        // gives 360 − angle, and north-east or due north keeps the angle.
        if (z > 0 && h <= 0)
        {
            angle = 90 - angle + 90;
        }
        else if (z <= 0 && h < 0)
        {
            angle = angle + 180;
        }
        else if (z < 0 && h >= 0)
        {
            angle = 90 - angle + 270;
        }
        return angle;
    }

    /// <summary>
    /// Closes the message dialog by the name Unity gives an instance of the Dlg_Common prefab,
    /// which is the one ShowMessage builds.
    /// </summary>
    public static void cancel()
    {
        MusicHelper.GetInstance().PlayEffect("common_click", 0, 0, null);
        UnityEngine.Object.Destroy(GameObject.Find("Dlg_Common(Clone)"));
    }
}

/*
 * Builds the login screen: it loads the panel, wires the agreement toggle and the terms and
 * privacy buttons, and chooses which login controls to show. The toggle state persists across
 * launches as the presence of the "KeyToggle" PlayerPrefs key, which Start reads back. On Android
 * and iPhone, a guest number is reused from PlayerPrefs or generated once and stored, and only the
 * guest button is shown; on other platforms the number field is shown as well. Guest login sends
 * the number to UserManager when it is at least 90000001. Update pumps UserManager every frame
 * while this screen exists.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

using ProtocolCs;
using Google.Protobuf;


public class Login : MonoBehaviour
{
    Text LoginNumber;
    GameObject InputFiled;
    Toggle togXieYi;

    Button btnXieYi;

    Button btnYinSi;

    private Button btnLoginVisit;
    private Button btnLoginWeChat;

    public static Login Instance;
    public static bool IsWexinSDK = false;

    private bool isShenHe;

    private string LoginToTemp = "90000001";

    private void Start()
    {
        // The panel must be loaded before the transform.Find calls here and in GameStart, because
        // they look inside it.
        SceneInit.LoadUIPanel("pnl_Login");
        Instance = this;

        togXieYi = transform.Find("pnl_Login/Image/togXieYi").GetComponent<Toggle>();

        // Only the key's presence matters; its stored value is never read.
        if (PlayerPrefs.HasKey("KeyToggle"))
        {
            togXieYi.isOn = true;
        }
        GameStart();
    }

    private void GameStart()
    {
        InputFiled = transform.Find("pnl_Login/InputField").gameObject;
        LoginNumber = transform.Find("pnl_Login/InputField/Text").GetComponent<Text>();
        btnLoginVisit = transform.Find("pnl_Login/btn_LoginVisit").GetComponent<Button>();
        btnLoginWeChat = transform.Find("pnl_Login/btn_Login_Weixin").GetComponent<Button>();
        // Both login buttons and the number field start hidden, and the platform branch below
        // turns the needed ones back on.
        btnLoginWeChat.gameObject.SetActive(false);

        InputFiled.gameObject.SetActive(false);
        btnLoginVisit.gameObject.SetActive(false);

        btnLoginWeChat.onClick.AddListener(OnClickLoginWeiXin);

        CommonText.FormLogin = true;

        transform.Find("pnl_Login/Text").GetComponent<Text>().text = UserManager.GetInstance().CurrVersion + " " + UserManager.GetInstance().DllVersion;
        togXieYi.onValueChanged.AddListener(OnToggleValueChange);
        btnXieYi = transform.Find("pnl_Login/Image/togXieYi/btnXieYi").GetComponent<Button>();
        btnXieYi.onClick.AddListener(ShowXieYi);
        btnYinSi = transform.Find("pnl_Login/Image/togXieYi/btnYinSi").GetComponent<Button>();
        btnYinSi.onClick.AddListener(OnClickZhengCe);
        btnLoginVisit.onClick.AddListener(OnClickLoginTemp);

        Transform pic = transform.Find("pnl_Login/btn_Login_Weixin/Pic");
        // Moving the picture to the root keeps it visible when the WeChat button is deactivated,
        // since children of an inactive object are hidden with it.
        pic.SetParent(transform);
        pic.GetComponent<RectTransform>().localPosition = new Vector3(-440, 250, 0);
        pic.GetComponent<RectTransform>().localScale = Vector3.one;

        isShenHe = true;
       
        if (Application.platform == RuntimePlatform.Android || Application.platform == RuntimePlatform.IPhonePlayer)
        {
            if (isShenHe)
            {
                if (PlayerPrefs.HasKey("LoginNumber"))
                {
                    InputFiled.GetComponent<InputField>().text = PlayerPrefs.GetString("LoginNumber");
                }
                else
                {
                    // Random.Range with int arguments excludes the upper bound, so the number
                    // falls between 90000001 and 99999998 and always meets the login minimum.
                    InputFiled.GetComponent<InputField>().text = UnityEngine.Random.Range(90000001, 99999999).ToString();
                    // Stored under the same key that the branch above reads, so later launches
                    // reuse this guest number.
                    PlayerPrefs.SetString("LoginNumber", LoginNumber.text);
                }

                btnLoginVisit.gameObject.SetActive(true);
                btnLoginWeChat.gameObject.SetActive(false);
            }
        }
        else
        {
            btnLoginVisit.gameObject.SetActive(true);
            InputFiled.gameObject.SetActive(true);
        }

        if (!isShenHe)
        {
            btnLoginWeChat.gameObject.SetActive(true);
        }
    }

    void OnToggleValueChange(bool value)
    {
        if (value)
        {
            PlayerPrefs.SetString("KeyToggle", "Yes");
        }
        else
        {
            if (PlayerPrefs.HasKey("KeyToggle"))
            {
                PlayerPrefs.DeleteKey("KeyToggle");
            }
        }
    }

    void ShowXieYi()
    {
        Dialog.ShowDlg("Dlg_XieYi");

        // Depends on ShowDlg having already instantiated the dialog under Unity's default clone
        // name.
        GameObject go = GameObject.Find("Dlg_XieYi(Clone)");
        Button fallback = go.transform.Find("Bg/Back").GetComponent<Button>();
        fallback.onClick.AddListener(() => { CloseXieYi(go); });
    }

    /// <summary>
    /// 隐私政策
    /// </summary>
    public void OnClickZhengCe()
    {
        Dialog.ShowDlg("Dlg_XieYi");
        GameObject go = GameObject.Find("Dlg_XieYi(Clone)");
        // Reuses the agreement dialog, replacing its title and filling its body from the "zhengce"
        // text asset.
        go.transform.Find("Bg/Text (1)").GetComponent<Text>().text = "隐私政策";
        go.transform.Find("Bg/Panel/Text").GetComponent<Text>().text = LoadedObject.getText("zhengce").text;
        Button fallback = go.transform.Find("Bg/Back").GetComponent<Button>();
        fallback.onClick.AddListener(() => { CloseXieYi(go); });      
    }

    void CloseXieYi(GameObject go)
    {
        Button fallback = go.transform.Find("Bg/Back").GetComponent<Button>();
        fallback.onClick.RemoveListener(() => { CloseXieYi(go); });
        Destroy(go);
    }

    private void OnDestroy()
    {

    }


    private void Update()
    {
        // UserManager's per-frame work is driven from here while the login screen is alive.
        UserManager.GetInstance().Update();
    }

    public void OnClickLoginWeiXin()
    {
        // The WeChat login starts only when the agreement toggle is on.
        if (togXieYi.isOn)
        {
            MusicHelper.GetInstance().PlayEffect("common_click", 0, 0);
            LoginByWeChat.Instance.LoginWeChat();
        }
        else
        {
            Dialog.ShowPopup("请勾选已阅读用户协议", null);
        }
    }

    public void OnApplicationFocus(bool focus)
    {

    }

    public void OnClickBtnLogin()
    {
        MusicHelper.GetInstance().PlayEffect("common_click", 0, 0);
        if (togXieYi.isOn)
        {

            // Uses the fixed LoginToTemp number rather than the input field.
            if (LoginToTemp != "" && ulong.Parse(LoginToTemp) >= 90000001)
            {

                UserManager.GetInstance().UserLoginTmpReq(ulong.Parse(LoginToTemp));
            }
            else
            {
                Dialog.ShowPopup("游客登录码必须大于 90000001", null);
            }
        }
        else
        {
            Dialog.ShowPopup("请勾选已阅读用户协议", null);
        }
    }

    public void OnClickLoginTemp()
    {
        MusicHelper.GetInstance().PlayEffect("common_click", 0, 0);
        // Reads the field's visible label text, and sends it only if it is a number of at least
        // 90000001; anything else, such as letters or a number too large, gets the popup.
        ulong number;
        if (LoginNumber.text != "" && ulong.TryParse(LoginNumber.text, out number) && number >= 90000001)
        {
            UserManager.GetInstance().UserLoginTmpReq(number);
        }
        else
        {
            Dialog.ShowPopup("游客登录码必须大于 90000001", null);
        }

    }
}

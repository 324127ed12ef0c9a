/*
 * Lobby screen. Start loads the pnl_Lobby UI, finds its buttons and texts, wires clicks, starts
 * the lobby music and hides the verification button once a card ID exists. It then subscribes to
 * three UserManager events and fills in balances, nickname and avatar at once. Challenge asks
 * UserManager for a table of type 1, and the game scene loads only when OnSanXiaoTableCreate
 * reports that type. Ranking, settings and verification open their prefab or dialog and attach a
 * view component to it. OnDestroy unsubscribes and clears the static instance.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
public class Lobby : MonoBehaviour
{
    private Button BtnPaiHang;//排行榜
    private Button BtnTiaoZhan;//挑战
    private Button BtnDuiZhan;//对战
    private Button BtnShiMin;//实名
    private Button BtnSetting;//设置
    private Button BtnCoinShop;//金币商城
    private Button BtnDiamondShop;//钻石商城

    private Image Img_touxiang;//头像

    private Text TxtCoin;
    private Text TxtDiamond;

    private Text NickName;//昵称

    /// <summary>
    /// Null until Start runs, and cleared again in OnDestroy.
    /// </summary>
    public static Lobby Instace = null;
    private GameObject ObjIns = null;

    private void Start()
    {
        // The Find paths below all begin at pnl_Lobby, so that panel has to be under this object
        // once this call returns.
        SceneInit.LoadUIPanel("pnl_Lobby");



        ObjIns = null;
        Instace = this;

        BtnPaiHang = transform.Find("pnl_Lobby/Panel/BtnPaiHang").GetComponent<Button>();
        BtnTiaoZhan = transform.Find("pnl_Lobby/Panel/BtnTiaoZhan").GetComponent<Button>();
        BtnDuiZhan = transform.Find("pnl_Lobby/Panel/BtnDuiZhan").GetComponent<Button>();
        BtnSetting = transform.Find("pnl_Lobby/Panel/BtnSetting").GetComponent<Button>();

        BtnCoinShop = transform.Find("pnl_Lobby/Panel/BGCoin/ToShop").GetComponent<Button>();
        BtnDiamondShop = transform.Find("pnl_Lobby/Panel/BGDiamond/ToShop").GetComponent<Button>();
        // Hidden at start, though the click listener below is still attached.
        BtnDiamondShop.gameObject.SetActive(false);//钻石商城默认关闭

        // The coin shop passes 1 and the diamond shop passes 2 to OnClickShop.
        BtnCoinShop.onClick.AddListener(() => {
            this.OnClickShop(1);
        });

        BtnDiamondShop.onClick.AddListener(() => {
            this.OnClickShop(2);
        });

        TxtCoin = transform.Find("pnl_Lobby/Panel/BGCoin/Coin/Image/TxtCoin").GetComponent<Text>();
        TxtDiamond = transform.Find("pnl_Lobby/Panel/BGDiamond/Diamond/Image/Text").GetComponent<Text>();
        NickName = transform.Find("pnl_Lobby/Panel/NickName").GetComponent<Text>();
        BtnShiMin = transform.Find("pnl_Lobby/Panel/BtnShiMin").GetComponent<Button>();
        BtnShiMin.onClick.AddListener(OnClickShiMin);
        Img_touxiang = transform.Find("pnl_Lobby/Panel/Image/Img_touxiang").GetComponent<Image>();
        MusicHelper.GetInstance().PlayMusic("GameLobby",true);
        BtnTiaoZhan.onClick.AddListener(ClickTiaoZhan);
        BtnPaiHang.onClick.AddListener(OnClickPaiHang);
        BtnSetting.onClick.AddListener(OnClickSetting);
        BtnDuiZhan.onClick.AddListener(ClickDuiZhan);

        // Can only hide the button. Nothing in this class shows it again.
        CloseShiMinBtn();

        UserManager.GetInstance().OnSanXiaoTableCreate += OnSanXiaoTableCreate;
        UserManager.GetInstance().OnUserInfoMoneyNotify += ShowMoneyChange;
        UserManager.GetInstance().OnUserInfoBaseNotify += OnUserInfoBaseNtf;

        // Called once directly so the values appear before any notify event arrives.
        ShowMoneyChange();
        OnUserInfoBaseNtf();
        UserManager.GetInstance().UserNoticeGetReq();
    }

    public void CloseShiMinBtn()
    {
        if (UserManager.GetInstance().User_self.CardID != "")
        {
            BtnShiMin.gameObject.SetActive(false);
        }
    }

    void OnClickShop(int ClickType)
    {
    }

    /// <summary>
    /// 金币钻石数量变化
    /// </summary>
    private void ShowMoneyChange()
    {
        TxtCoin.text = UserManager.GetInstance().User_self.Gold.ToString();
        TxtDiamond.text = UserManager.GetInstance().User_self.Diamond.ToString();
    }

    private void OnDestroy()
    {
        Instace = null;
        UserManager.GetInstance().OnSanXiaoTableCreate -= OnSanXiaoTableCreate;
        // Must mirror the subscriptions in Start. Otherwise UserManager would keep calling into
        // this destroyed component.
        UserManager.GetInstance().OnUserInfoMoneyNotify -= ShowMoneyChange; ;
        UserManager.GetInstance().OnUserInfoBaseNotify -= OnUserInfoBaseNtf;
    }

    /// <summary>
    /// 显示微信头像，昵称
    /// </summary>
    public void OnUserInfoBaseNtf()
    {
        NickName.text = UserManager.GetInstance().User_self.Nickname;

        DebugLog.Log("HeadIconUrl:" + UserManager.GetInstance().User_self.HeadIconUrl);
        // The avatar is fetched only for a non-empty URL. Otherwise the current sprite stays.
        if (UserManager.GetInstance().User_self.HeadIconUrl != "")
        {
            SetWXHead(Img_touxiang, UserManager.GetInstance().User_self.HeadIconUrl);
        }
    }
    //设置头像通用方法
    public void SetWXHead(Image obj, string path)
    {
        if (obj.GetComponent<Image>() == null)
            Debug.LogError("设置微信头像失败");
        else
        {
            // Runs on this Lobby, so Unity stops the download if the Lobby is destroyed first.
            StartCoroutine(DownloadImage(path, obj));
        }
    }

    /// <summary>
    /// 下载头像
    /// </summary>
    /// <param name="url"></param>
    /// <param name="image"></param>
    /// <returns></returns>
    private IEnumerator DownloadImage(string url, Image image)
    {
        WWW www = new WWW(url);
        yield return www;
        // A failed download keeps the current avatar.
        if (www.error != null)
        {
            DebugLog.Log("下载错误:" + www.error);
            www.Dispose();
            yield break;
        }
        Texture2D texture = www.texture;
        www.Dispose();
        // The sprite covers the whole texture with a centred pivot: a 132×132 image gives Rect(0,
        // 0, 132, 132).
        Sprite s = Sprite.Create(texture, new Rect(0, 0, texture.width, texture.height), new Vector2(0.5f, 0.5f));
        image.sprite = s;
    }
    void Update()
    {
        // Pumps UserManager every frame while the lobby exists.
        UserManager.GetInstance().Update();
    }

    private void OnClickShiMin()
    {
        MusicHelper.GetInstance().PlayEffect("common_click");

        // An empty card ID means the player is unverified, so the dialog opens. Any other value
        // shows the popup.
        if (UserManager.GetInstance().User_self.CardID == "")
        {
            var panelShiMinZhangHu = Dialog.ShowDlg("Dlg_ShiMingRenZhen");

            panelShiMinZhangHu.AddComponent<ShiMingView>();
        }
        else
        {
            Dialog.ShowPopup("已认证!");
        }
    }

    private void OnClickSetting()
    {
        MusicHelper.GetInstance().PlayEffect("common_click");
        var panelSetting = Dialog.ShowDlg("Dlg_Setting");

        panelSetting.AddComponent<SettingView>();
    }


    private void OnClickPaiHang()
    {
        MusicHelper.GetInstance().PlayEffect("common_click");

        // The prefab is instantiated on every click, so each click adds another ranking panel.
        GameObject paiHang = Instantiate<GameObject>(Resources.Load<GameObject>("Prefabs/PaiHang"));
        paiHang.transform.SetParent(this.transform);//挂到父级脚本下，父级销毁也同时销毁。setparent会改变子级局部坐标，所以设置为0
        paiHang.transform.localScale = Vector3.one;
        paiHang.transform.localPosition = Vector3.zero;
        paiHang.AddComponent<PaiHang>();

    }
    /// <summary>
    /// 点击对战
    /// </summary>
    private void ClickDuiZhan()
    {
        MusicHelper.GetInstance().PlayEffect("common_click");
        Dialog.ShowPopup("暂未开放!");
    }


    /// <summary>
    /// 点击挑战，创建房间
    /// </summary>
    private void ClickTiaoZhan()
    {
        MusicHelper.GetInstance().PlayEffect("common_click");

        // Only sends the request. The scene change waits for UserManager to raise
        // OnSanXiaoTableCreate.
        UserManager.GetInstance().TableCreate(1);
    }
    /// <summary>
    /// 进入游戏房间
    /// </summary>
    public void OnSanXiaoTableCreate(int iGameType)
    {
        // Other game types are ignored.
        if (iGameType == 1)
        {
            SceneInit.LoadScene(SceneInit.SceneType.SCENE_TYPE_GAME);
        }
    }
}

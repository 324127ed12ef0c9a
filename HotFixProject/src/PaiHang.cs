/*
 * Ranking panel that slides between two group pages behind a mask. CurrentPanel tracks which page
 * is shown. Each arrow sends the shown page off one side and brings the other in from the opposite
 * side in 0.5 seconds. Both arrows stay disabled until the outgoing page's tween completes. Close
 * plays a sound and destroys the whole panel object.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class PaiHang : MonoBehaviour
{
    private Button BtnClose;

    private Transform PanelDefault;
    private Transform PanelChange;
    private Transform CurrentPanel;

    private Button Btnleft;
    private Button BtnRight;
    // Use this for initialization
    void Start()
    {
        BtnClose = transform.Find("ImgBg/BtnClose").GetComponent<Button>();
        BtnClose.onClick.AddListener(Close);


        PanelDefault = transform.Find("ImgBg/Mask/PanelDefault");
        PanelChange = transform.Find("ImgBg/Mask/PanelChange");
        // Starts by treating PanelDefault as the page on screen.
        CurrentPanel = PanelDefault;
        Btnleft = transform.Find("ImgBg/Mask/ImgCtr/Btnleft").GetComponent<Button>();
        BtnRight = transform.Find("ImgBg/Mask/ImgCtr/BtnRight").GetComponent<Button>();

        Btnleft.onClick.AddListener(ChangePanelLeft);
        BtnRight.onClick.AddListener(ChangePanelRight);
    }


    /// <summary>
    /// 从左往右切换组别
    /// </summary>
    void ChangePanelLeft()
    {
        SetBtnEnable(false);

        // The left arrow brings the incoming page from x = 963 to 0 while the current page goes to
        // -963, so content moves leftward.
        if (CurrentPanel==PanelDefault)
        {
            //当前组别是默认  切换到下一页
            PanelChange.localPosition = new Vector3(963, 0, 0);
            PanelChange.DOLocalMove(Vector3.zero, 0.5f);
            // Re-enabling is tied only to the outgoing tween. Both tweens last 0.5 seconds, so
            // they end together.
            PanelDefault.DOLocalMove(new Vector3(-963, 0, 0), 0.5f).OnComplete(()=> { SetBtnEnable(true); });
            // Switched at once, not when the tween ends. The disabled arrows keep a second click
            // from reading it mid-slide.
            CurrentPanel = PanelChange;
        }
        else
        {
            PanelDefault.localPosition = new Vector3(963, 0, 0);
            PanelDefault.DOLocalMove(Vector3.zero, 0.5f);
            PanelChange.DOLocalMove(new Vector3(-963, 0, 0), 0.5f).OnComplete(() => { SetBtnEnable(true); });
            CurrentPanel = PanelDefault;
        }

    }

    /// <summary>
    /// 从右往左切换组别
    /// </summary>
    void ChangePanelRight()
    {
        SetBtnEnable(false);

        if (CurrentPanel == PanelDefault)
        {
            // Mirror of the left arrow: the incoming page starts at -963 and the outgoing page
            // goes to 963.
            PanelChange.localPosition = new Vector3(-963, 0, 0);
            PanelChange.DOLocalMove(Vector3.zero, 0.5f);
            PanelDefault.DOLocalMove(new Vector3(963, 0, 0), 0.5f).OnComplete(() => { SetBtnEnable(true); });
            CurrentPanel = PanelChange;
        }
        else
        {
            PanelDefault.localPosition = new Vector3(-963, 0, 0);
            PanelDefault.DOLocalMove(Vector3.zero, 0.5f) ;
            PanelChange.DOLocalMove(new Vector3(963, 0, 0), 0.5f).OnComplete(() => { SetBtnEnable(true); });
            CurrentPanel = PanelDefault;
        }
    }

    /// <summary>
    /// 设置左右按钮启用
    /// </summary>
    /// <param name="value"></param>
    void SetBtnEnable(bool value)
    {
        // Turns the Button components off rather than making them non-interactable, which blocks
        // clicks during the slide.
        Btnleft.enabled = value;
        BtnRight.enabled = value;
    }

    /// <summary>
    /// 关闭
    /// </summary>
    private void Close()
    {
        MusicHelper.GetInstance().PlayEffect("common_close");
        Destroy(this.gameObject);//该脚本挂在整个排行榜上，关闭销毁该脚本就可
    }
}

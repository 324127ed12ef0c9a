/*
 * A grid tile that stores its row and column, starting position, item type and empty flag, and
 * turns a press-drag-release on itself into a swipe. Awake hands OnPointerDown and OnPointerUp to
 * CommonText.AddTriggersListener for the PointerDown and PointerUp events. Press records the
 * pointer position, and release picks a direction from the larger axis of the drag. Only drags
 * longer than 35 units are sent to GameSanXiao.Instance.OnGeZiTouch.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using UnityEngine.EventSystems;
using ProtocolCs;
public class GeZi : MonoBehaviour
{
    private Vector3 posInit = Vector3.zero;
    private Vector3 StartClickPosition;
    private Vector3 StopClickPosition;
    public bool isShow = false;

    private int HangNumber;//代表第几行
    private int LieNumber;//代表第几列

    private SanXiaoDateType mType;
    public int GetHang { get { return HangNumber; } }

    public int GetLie { get { return LieNumber; } }
    public Vector3 GetPosInit { get { return posInit; } }

    public SanXiaoDateType GetType { get { return mType; } }

    private Image ImgType;

    private Text ShowText;

    private DIR dir;

    private void Awake()
    {
        // Only a starting value; every release overwrites it before it is read.
        dir = DIR.DOWN;
        mType = SanXiaoDateType.None;
        ShowText = GetComponentInChildren<Text>();
        // Needs a child named "ImgType" with an Image: Find returns null when it is missing, and
        // GetComponent on null then throws.
        ImgType = transform.Find("ImgType").GetComponent<Image>();
        CommonText.AddTriggersListener(gameObject, EventTriggerType.PointerDown, new UnityEngine.Events.UnityAction<BaseEventData>(OnPointerDown));
        CommonText.AddTriggersListener(gameObject, EventTriggerType.PointerUp, new UnityEngine.Events.UnityAction<BaseEventData>(OnPointerUp));
    }

    /// <summary>
    /// 传递一个初始的位置
    /// </summary>
    /// <param name="Pos"></param>
    public void Init(Vector3 Pos)
    {
        posInit = Pos;
    }

    /// <summary>
    /// 设置是否是空格子
    /// </summary>
    /// <param name="value"></param>
    public void SetIsShow(bool value = true)
    {
        isShow = value;
    }

    /// <summary>
    /// 设置格子的行列
    /// </summary>
    /// <param name="hang"></param>
    /// <param name="lie"></param>
    public void SetGeZiHangLieNumber(int hang, int lie)
    {
        HangNumber = hang;
        LieNumber = lie;
    }

    /// <summary>
    /// 设置格子的Tag值 和颜色
    /// </summary>
    /// <param name="TagValue">Tag值</param>
    /// <param name="color">颜色</param>
    /// <param name="Sprite">物品图片</param>
    public void SetTag(int TagValue, Color color, Sprite Sprite)
    {
        // The int is cast with no range check, so a value outside the enum's members is stored as
        // it is.
        mType = (SanXiaoDateType)TagValue;
        ImgType.overrideSprite = Sprite;
        GetComponent<Image>().color = color;
    }
    public void OnPointerDown(BaseEventData eventData)
    {
        StartClickPosition = Input.mousePosition;

    }

    public void OnPointerUp(BaseEventData eventData)
    {
        StopClickPosition = Input.mousePosition;
        Vector3 direction = StopClickPosition - StartClickPosition;

        float dir_x = direction.x;
        float dir_y = direction.y;
        // The larger axis wins: a drag of (50, -20) gives RIGHT. A tie such as (30, -30) falls to
        // the vertical branch and gives DOWN.
        if (Mathf.Abs(dir_x) > Mathf.Abs(dir_y))
        {
            if (dir_x > 0)
            {
                dir = DIR.RIGHT;
            }
            else
            {
                dir = DIR.LEFT;
            }
        }
        else
        {
            if (dir_y > 0)
            {
                dir = DIR.UP;
            }
            else
            {
                dir = DIR.DOWN;
            }

        }

        // Screen-space length of the whole drag: (50, -20) is about 53.9 and is sent, while a tap
        // moving (10, 5) is about 11.2 and is dropped, though dir still holds its direction.
        if (Vector3.Distance(StartClickPosition, StopClickPosition) > 35)
        {
            GameSanXiao.Instance.OnGeZiTouch(this, dir);
        }
    }
}

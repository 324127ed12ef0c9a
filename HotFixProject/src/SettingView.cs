/*
 * Settings dialog. Its two toggles start from whether MusicHelper's music and effect volumes are
 * non-zero, and changes go back through SetAudioMusic and SetAudioYinXiao. Back plays the close
 * sound and destroys the dialog at once. Switch account sets flags on UserManager, CommonText and
 * AppStart, then reloads the init scene.
 */
using UnityEngine;
using UnityEngine.UI;
public class SettingView : MonoBehaviour
{
    private Toggle Music;
    private Toggle YinXiao;
    private Button BtnQieHuan;
    private Button BtnPlayBack;

    public int GameType;

    private void Awake()
    {
        GameType = -1;
    }

    // Use this for initialization
    void Start()
    {
        Music = transform.Find("Image/Panel/Music").GetComponent<Toggle>();
        YinXiao = transform.Find("Image/Panel/YinXiao").GetComponent<Toggle>();
        BtnPlayBack = transform.Find("Image/Back").GetComponent<Button>();
        BtnQieHuan = transform.Find("Image/BtnQieHuan").GetComponent<Button>();

        BtnPlayBack.onClick.AddListener(OnClickBack);
        Music.onValueChanged.AddListener(OnMusicChange);
        YinXiao.onValueChanged.AddListener(OnYinXiaoChange);
        BtnQieHuan.onClick.AddListener(QieHuanZhangHao);

        // Listeners are already attached, so setting isOn here fires OnMusicChange whenever it
        // differs from the prefab's state.
        if (MusicHelper.GetInstance().AudioBackGroundVolume != 0)
        {
            Music.isOn = true;
        }
        else
        {
            Music.isOn = false;
        }

        if (MusicHelper.GetInstance().AudioSourceEffectValue != 0)
        {
            YinXiao.isOn = true;
        }
        else
        {
            YinXiao.isOn = false;
        }
    }

    /// <summary>
    /// 设置是否显示牌型
    /// </summary>
    /// <param name="value"></param>
    public void SetPaiXing(bool value)
    {
    }
    public void OnMusicChange(bool value)
    {
        // Assigning the value the toggle already has does not raise onValueChanged again, so this
        // does not recurse.
        Music.isOn = value;
        MusicHelper.GetInstance().SetAudioMusic(value);

    }
    public void OnYinXiaoChange(bool value)
    {
        YinXiao.isOn = value;
        MusicHelper.GetInstance().SetAudioYinXiao(value);
    }

    public void OnClickBack()
    {
        MusicHelper.GetInstance().PlayEffect("common_close");
        // Destroys the dialog right away, inside the click callback, not at the end of the frame.
        DestroyImmediate(this.gameObject);
    }

    public void QieHuanZhangHao()
    {
        //重新执行游戏初始化流程 模拟切换账号功能
        UserManager.GetInstance().ServerKick = true;
        UserManager.GetInstance().CanAutoLogin = false;

        CommonText.QieHuanZhangHao = true;

        // AppStart.instance can be null here, so its flag is set only when one exists.
        if (AppStart.instance != null)
        {
            AppStart.instance.QieHuanDengLu = true;
        }

        SceneInit.LoadScene(SceneInit.SceneType.SCENE_TYPE_INIT);
    }
}

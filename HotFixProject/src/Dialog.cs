/*
 * Dialog plumbing built from static methods and static instance fields: a short-lived popup, a
 * reusable message box with OK or OK/Cancel, a reconnect box, generic prefab dialogs, and a timed
 * loading overlay. The loading overlay is a two-stage DOTween timer: after fWaitForRotate seconds
 * it reveals its spinner, and when fTimeout seconds have passed in total it destroys itself and
 * runs the timeout callback. CancelWaiteForDlg kills whichever stage is running and removes the
 * overlay, and ReConnect wires that cancel to a button. Static fields hold the live message,
 * reconnect and loading instances, so repeat calls reuse the first two, replacing their handlers,
 * and ignore the third.
 */
using System;
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using DG.Tweening;

/// <summary>
/// Added to the reconnect dialog by ShowConnect; its Cancel closes the loading overlay, not the
/// reconnect dialog.
/// </summary>
public class ReConnect : MonoBehaviour
{
    public void Cancel()
    {
        Dialog.CancelWaiteForDlg();
    }
}

/// <summary>
/// Coroutine-based waiting overlay: the fields must be set before StartWaiting is called, and
/// fTimeout is counted from when the spinner appears, so the total wait is fWaitForRotate +
/// fTimeout.
/// </summary>
public class DlgWaiting : MonoBehaviour
{
    public float fWaitForRotate;
    public float fTimeout;
    public Action timeoutCallBack;

    void Awake()
    {

    }

    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }

    public void StartWaiting()
    {
        StartCoroutine(WaitforRotate());

        return;
    }

    IEnumerator WaitforRotate()
    {
        yield return new WaitForSeconds(fWaitForRotate);

        transform.Find("img_bkg").GetComponent<Image>().overrideSprite = LoadedObject.getSpriteCommon("bkg_waiting");
        transform.Find("img_bkg").gameObject.SetActive(true);
        transform.Find("img_text").gameObject.SetActive(true);

        // The Animation needs a clip named Rotate; at half speed it takes twice as long per cycle.
        Animation ani = transform.Find("img_bkg").gameObject.GetComponent<Animation>();
        ani["Rotate"].speed = 0.5f;
        ani.Play();

        yield return WaitforTimeOut();
    }

    IEnumerator WaitforTimeOut()
    {
        yield return new WaitForSeconds(fTimeout);

        // The overlay is destroyed before the callback runs, so the callback cannot reach it.
        DestroyImmediate(gameObject);
        if (timeoutCallBack != null)
            timeoutCallBack();
    }
}


public class Dialog : Singleton<Dialog>
{
    public enum DialogButton
    {
        OK,
        OKCancel
    }

    public enum DialogEffect
    {
        None,
        Expand
    }

    /// <summary>
    /// prefabPopup caches the loaded template, while the other three hold live instances. Unity's
    /// null comparison treats a destroyed instance as null, so the next Show call builds a fresh
    /// one.
    /// </summary>
    protected static GameObject prefabMessage = null;
    protected static GameObject prefabPopup = null;
    protected static GameObject prefabDlgLoading = null;
    protected static GameObject prefabConect = null;

    /// <summary>
    /// The running stage of the loading timer. It is reassigned when stage two starts, so KillAnim
    /// reaches whichever stage is active.
    /// </summary>
    private static Tween tween;

    /// <summary>
    /// Each call makes a new copy, places it last among the canvas children so it draws on top,
    /// shows the message over the bkg_popup sprite and destroys the copy after two seconds. Several
    /// popups can overlap, and nothing is shown if the template cannot be loaded.
    /// </summary>
    public static void ShowPopup(string message, Canvas parent = null)
    {
        if (parent == null)
            parent = GameObject.Find("Canvas").GetComponent<Canvas>();

        if (parent == null)
        {
            DebugLog.LogError("ShowPopup parent is null");
            return;
        }

        if (prefabPopup == null)
        {
            prefabPopup = LoadedObject.GetObjCommon("dlg_popup");
        }

        if (prefabPopup == null)
        {
            return;
        }
        GameObject obj = GameObject.Instantiate(prefabPopup);
        obj.transform.SetParent(parent.transform);
        obj.transform.SetAsLastSibling();
        obj.transform.localScale = Vector3.one;
        obj.transform.localPosition = Vector3.zero;
        //设置重载的精灵为图片中对应的那张精灵
        Sprite sprite = LoadedObject.getSpriteCommon("bkg_popup");
        obj.transform.Find("img_bkg").GetComponent<Image>().overrideSprite = sprite;
        obj.transform.Find("img_bkg/Text").GetComponent<Text>().text = message;

        GameObject.Destroy(obj, 2.0f);
    }

    /// <summary>
    /// Builds the Dlg_Common instance on first use and reuses it while it exists, replacing its
    /// text, its click handlers and its buttons, so a click runs only the latest call's delegate.
    /// Either button destroys the dialog before calling its delegate, so the delegate can open a
    /// new message without clashing.
    /// </summary>
    public static void ShowMessage(string message, Canvas parent = null, System.Action okDelegate = null, DialogButton buttons
        = DialogButton.OK, System.Action cancelDelegate = null, DialogEffect effects = DialogEffect.None)
    {

        if (parent == null)
            parent = GameObject.Find("Canvas").GetComponent<Canvas>();

        if (parent == null)
        {
            DebugLog.LogError("ShowMessage parent is null");
            return;
        }

        if (prefabMessage == null)
        {
            prefabMessage = LoadedObject.GetObjCommon("Dlg_Common");
            if (prefabMessage == null)
            {
                return;
            }
            prefabMessage = GameObject.Instantiate(prefabMessage);
            prefabMessage.transform.SetParent(parent.transform);
            prefabMessage.transform.SetAsLastSibling();
            prefabMessage.transform.localScale = Vector3.one;
            prefabMessage.transform.localPosition = Vector3.zero;
            // A zero size delta makes the rect exactly the size its anchors give within the
            // canvas.
            prefabMessage.GetComponent<RectTransform>().sizeDelta = Vector2.zero;
        }

        prefabMessage.transform.Find("Background/Text").GetComponent<Text>().text = message;

        Component buttonOK = prefabMessage.transform.Find("Background/ButtonOK").GetComponent<Button>();
        Transform eventOK = buttonOK.transform;
        buttonOK.GetComponent<Button>().onClick.RemoveAllListeners();
        buttonOK.GetComponent<Button>().onClick.AddListener(delegate ()
        {
            DestroyImmediate(prefabMessage);

            if (okDelegate != null)
                okDelegate();
        });

        Button buttonCancel = prefabMessage.transform.Find("Background/ButtonCancel").GetComponent<Button>();
        buttonCancel.onClick.RemoveAllListeners();
        switch (buttons)
        {
            // A lone OK button is moved to x = 0 to centre it and Cancel is hidden; any value
            // other than OK behaves like OKCancel, with both buttons where the prefab has them.
            case DialogButton.OK:
                eventOK.localPosition = new Vector3(0, eventOK.localPosition.y, eventOK.localPosition.z);
                buttonCancel.gameObject.SetActive(false);
                break;
            case DialogButton.OKCancel:
            default:
                eventOK.localPosition = LoadedObject.GetObjCommon("Dlg_Common").transform.Find("Background/ButtonOK").localPosition;
                buttonCancel.gameObject.SetActive(true);
                buttonCancel.onClick.AddListener(delegate ()
                {
                    DestroyImmediate(prefabMessage);
                    if (cancelDelegate != null)
                        cancelDelegate();
                });
                break;
        }
    }

    /// <summary>
    /// Loads Dlg_Connect from Resources rather than through LoadedObject, and clears AppStart's
    /// QieHuanDengLu flag when an AppStart exists. Both buttons destroy the dialog and then run
    /// the latest call's callbacks.
    /// </summary>
    public static void ShowConnect(System.Action btnOK = null, System.Action btnCancel = null)
    {
        if (prefabConect == null)
        {
            prefabConect = GameObject.Instantiate(Resources.Load("Prefabs/Dlg_Connect") as GameObject);
            prefabConect.transform.SetParent(GameObject.Find("Canvas").transform);
            prefabConect.transform.localScale = Vector3.one;
            prefabConect.transform.localPosition = Vector3.zero;
            prefabConect.AddComponent<ReConnect>();
            prefabConect.GetComponent<RectTransform>().sizeDelta = Vector2.zero;
        }
        if (AppStart.instance != null)
        {
            AppStart.instance.QieHuanDengLu = false;
        }

        prefabConect.transform.Find("BG/Ok").GetComponent<Button>().onClick.RemoveAllListeners();
        prefabConect.transform.Find("BG/Ok").GetComponent<Button>().onClick.AddListener(delegate ()
        {
            //断线重连后触发的事件, 也暂定为确定事件
            DestroyImmediate(prefabConect);

            if (btnOK != null)
                btnOK();
        });

        prefabConect.transform.Find("BG/Cancel").GetComponent<Button>().onClick.RemoveAllListeners();
        prefabConect.transform.Find("BG/Cancel").GetComponent<Button>().onClick.AddListener(delegate ()
        {

            DestroyImmediate(prefabConect);

            if (btnCancel != null)
                btnCancel();
        });
    }

    /// <summary>
    /// Does nothing while an overlay already exists. The added Loading component animates the
    /// overlay, while BG, rotate and ShowTest are switched on only when stage one ends.
    /// </summary>
    public static void ShowWaiteForDlg(float fWaitForRotate, float fTimeout, int iWaitForCmdId = 0, Action timeoutCallBack = null)
    {
        if (prefabDlgLoading != null)
        {
            return;
        }
        prefabDlgLoading = GameObject.Instantiate(Resources.Load<GameObject>("Prefabs/Dlg_Loading"));
        prefabDlgLoading.AddComponent<Loading>();
        
        prefabDlgLoading.transform.SetParent(GameObject.Find("Canvas").transform);
        prefabDlgLoading.transform.localScale = Vector3.one;
        prefabDlgLoading.transform.localPosition = Vector3.zero;
        prefabDlgLoading.GetComponent<RectTransform>().sizeDelta = Vector2.zero;

        // Length of the second stage: with fWaitForRotate 1 and fTimeout 10 the spinner shows
        // after 1 s and the overlay closes at 10 s. If fTimeout is not larger, this is 0 and the
        // overlay closes as soon as the spinner appears.
        float fWaitforTime = fTimeout > fWaitForRotate ? fTimeout - fWaitForRotate : 0;

        // Tweening a captured local down to 0 over its own value acts only as a timer of that many
        // seconds.
        tween = DOTween.To(
                        () => fWaitForRotate,
                        x => fWaitForRotate = x,
                        0, fWaitForRotate)
                        .OnComplete(() =>
                        {
                            Debug.Log("开始转圈");
                            prefabDlgLoading.transform.Find("BG").gameObject.SetActive(true);
                            prefabDlgLoading.transform.Find("rotate").gameObject.SetActive(true);
                            prefabDlgLoading.transform.Find("ShowTest").gameObject.SetActive(true);
                            tween = DOTween.To(
                                                    () => fWaitforTime,
                                                    x => fWaitforTime = x,
                                                    0, fWaitforTime)
                                                    .OnComplete(() =>
                                                    {
                                                        Debug.Log("转圈结束");
                                                        DestroyImmediate(prefabDlgLoading);
                                                        // Clearing the field lets the next ShowWaiteForDlg
                                                        // create a new overlay.
                                                        prefabDlgLoading = null;
                                                        if (timeoutCallBack != null)
                                                            timeoutCallBack();
                                                    });
                        });
    }

    private static void KillAnim()
    {
        if (tween != null)
        {
            tween.Kill();
            tween = null;
        }
    }

    /// <summary>
    /// Safe to call with nothing showing, and the argument is only logged as a CS_CMD_ID. Killing
    /// the tween first keeps its OnComplete from firing, so the timeout callback does not run after
    /// a cancel.
    /// </summary>
    public static void CancelWaiteForDlg(int iRetCmdId = 0)
    {
        Debug.LogWarning("iRetCmdId:" + (CS_CMD_ID)iRetCmdId);
        KillAnim();

        if (prefabDlgLoading != null)
        {
            DestroyImmediate(prefabDlgLoading);
            prefabDlgLoading = null;
        }
    }

    /// <summary>
    /// Each call instantiates a new copy under the canvas and returns it for the caller to fill in;
    /// nothing is cached.
    /// </summary>
    public static GameObject ShowDlg(string dlgPrefabName)
    {
        GameObject dlgPrefab = GameObject.Instantiate(LoadedObject.GetObjCommon(dlgPrefabName));
        dlgPrefab.transform.SetParent(GameObject.Find("Canvas").transform);
        dlgPrefab.GetComponent<RectTransform>().localScale = Vector3.one;
        dlgPrefab.GetComponent<RectTransform>().localPosition = Vector3.zero;
        dlgPrefab.GetComponent<RectTransform>().sizeDelta = Vector2.zero;

        return dlgPrefab;
    }
}

/*
 * Builds and controls the on-screen debug panel. Init finds or loads the tagged canvas and keeps
 * it across scene loads. It caches the panel's text, scrollbar and buttons in static fields and
 * wires the buttons. The debug and close buttons both toggle the scroll view, and the clear button
 * resets the text. Update keeps the panel from sinking below its siblings.
 */
using UnityEngine;
using UnityEngine.UI;

public class AppDebug : MonoBehaviour {

    static GameObject deBugCanvas;
    static bool isInited;
    static GameObject DebugDlg;
    public static GameObject DebugView;

    void Awake()
    {

    }

    void Start () {
		
	}
	
	void Update () {
        if (DebugDlg != null)
        {
            // Later siblings draw on top in Unity UI; the panel is moved to the end only once it
            // has become the first child, not every frame it isn't last.
            if (DebugDlg.transform.GetSiblingIndex() == 0)
            {
                DebugDlg.transform.SetAsLastSibling();
            }
        }
    }

    private void OnDestroy()
    {
        Debug.Log("AppDebug Destroy");
        // Expects Init to have run, since the static buttons are null until then.
        btnDebug.GetComponent<Button>().onClick.RemoveListener(OnBtnDebugClick);
        btnClose.GetComponent<Button>().onClick.RemoveListener(OnBtnDebugClick);
        btnClear.GetComponent<Button>().onClick.RemoveListener(OnDebugClear);
    }


    public static Text DebugText;
    public static Scrollbar DebugBar;
    static Button btnDebug, btnClose, btnClear;
    public static void Init()
    {
        deBugCanvas = GameObject.FindGameObjectWithTag("DebugCanvas");
        // The canvas lookup runs on every call, before the isInited check, so only the rest of the
        // setup happens once.
        if (deBugCanvas == null)
        {
            deBugCanvas = (GameObject)Instantiate(Resources.Load("DebugCanvas"));
            deBugCanvas.name = "DebugCanvas";
        }
        if (isInited)
            return;
        isInited = true;
        // Keeping the canvas across scene loads keeps every cached reference below valid.
        UnityEngine.Object.DontDestroyOnLoad(deBugCanvas);
        DebugDlg = deBugCanvas.transform.Find("dlg_debug").gameObject;
        DebugView = deBugCanvas.transform.Find("dlg_debug/scroll_view").gameObject;
        DebugText = deBugCanvas.transform.Find("dlg_debug/scroll_view/scroll_viewport/Content/Text").GetComponent<Text>();
        DebugBar = deBugCanvas.transform.Find("dlg_debug/scroll_view/scroll_scrollbar").GetComponent<Scrollbar>();
        btnDebug = deBugCanvas.transform.Find("dlg_debug/btn_debug").GetComponent<Button>();
        btnClose = deBugCanvas.transform.Find("dlg_debug/scroll_view/btn_close").GetComponent<Button>();
        btnClear = deBugCanvas.transform.Find("dlg_debug/scroll_view/btn_clear").GetComponent<Button>();
        btnDebug.GetComponent<Button>().onClick.AddListener(OnBtnDebugClick);
        btnClose.GetComponent<Button>().onClick.AddListener(OnBtnDebugClick);
        btnClear.GetComponent<Button>().onClick.AddListener(OnDebugClear);
    }

    public static void OnBtnDebugClick()
    {
        DebugView.SetActive(!DebugView.activeSelf);
    }

    public static void OnDebugClear()
    {
        // Clearing leaves a header line rather than empty text and resets the scrollbar to 0.
        DebugText.text = "[调试信息]\n";
        DebugBar.value = 0;
    }
}

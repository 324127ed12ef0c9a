/*
 * Runs the client side of a 7×7 match-three board for one seated player, driven by UserManager
 * table events and by tile moves. Start caches the UI and anchor transforms, subscribes to table
 * events and asks to get ready. Game data then either drops tiles in with GameStartAnim or, on
 * re-entry, lays them out at once with ShowGeZi. A move swaps two tiles in allGeZiList, and
 * DelectGeZi either swaps them back when no run forms or sends the matched cells to the server.
 * The server's Exchange reply drives DoChangeOKfFallGeZi, fallGeZi, AddGeZi and back to
 * DelectGeZi, so cascades repeat until no run is left, while GeZiIsDoAction blocks input and
 * refresh.
 */
using DG.Tweening;
using ProtocolCs;
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class GameSanXiao : MonoBehaviour
{
    /// <summary>
    /// Seconds each tile takes to drop from its spawn anchor to its board anchor at game start.
    /// </summary>
    private float AnimSpeedDown = 1f;

    /// <summary>
    /// Seconds for a swap move, and for each refilled tile to scale back up in AddGeZi.
    /// </summary>
    private float AnimSpeedChangeGeZi = 0.1f;

    private List<Image> PlayerHeadIcon = new List<Image>();

    private Sprite DefaultImg;

    private List<GameObject> m_Player = new List<GameObject>();

    public GameObject GeZiPrefab;

    private Transform GeZiParent;

    /// <summary>
    /// Size of the outer index of allGeZiList and of the anchor grids (the hang coordinate);
    /// ShuSpace sizes the inner lie coordinate. Flattened lists use hang * 7 + lie.
    /// </summary>
    private int HengSpace = 7;

    private int ShuSpace = 7;

    private Sprite[] GeZiSpriteList;

    public List<Image> m_PlayerHeadIcon => PlayerHeadIcon;

    public static GameSanXiao Instance;

    /// <summary>
    /// Spawn anchors for the start drop, indexed [hang, lie] and filled by TwoPosSet from
    /// InitPosVec3.
    /// </summary>
    private Transform[,] InitPos;

    /// <summary>
    /// Resting board anchors, indexed like InitPos and filled from GameStartPosVec3.
    /// </summary>
    private Transform[,] GameStartPos;

    private List<Transform> InitPosVec3;

    private List<Transform> GameStartPosVec3;

    /// <summary>
    /// Busy lock: while true, OnGeZiTouch ignores moves and OnClickFresh refuses to refresh. Each
    /// step of the clear-fall-refill chain sets it, and it is cleared when that step's tweens
    /// finish or when no run is found.
    /// </summary>
    private bool GeZiIsDoAction = false;

    private Button BtnBack;

    private Button BtnRestart;

    private Button Btnfresh;

    private Text CoinTxt;

    private Text DiamondTxt;

    private Slider TimeBar;

    private Text TxtReMain;

    private Image Imgbg_gz1;

    private Image Imgbg_gz2;

    /// <summary>
    /// Reused request payload; SetActionInfo fills the swapped pair and DelectGeZi fills the
    /// cleared cells before sending.
    /// </summary>
    private sanxiao_action_info ActionInfo;

    /// <summary>
    /// One colour per tile type; type N uses index N - 1, so server types must lie in 1 to 9,
    /// matching GeZiSpriteList.
    /// </summary>
    private Color[] GeZiColor;

    private Transform ImgOutBg;

    private Button BtnOutRoom;

    private Text TxtScore;

    /// <summary>
    /// Board model indexed [hang][lie]; each slot holds the tile logically at that cell, which can
    /// differ from where its transform is until a move tween ends.
    /// </summary>
    private List<List<GeZi>> allGeZiList;

    private GameTable gameTable;

    public Image GetImgBg1 => Imgbg_gz1;

    public Image GetImgBg2 => Imgbg_gz2;

    /// <summary>
    /// Seconds accumulated since the last countdown tick.
    /// </summary>
    private float TimeReduce;

    /// <summary>
    /// Whole seconds left, copied from the table on each game-data change and decremented by
    /// Update.
    /// </summary>
    private int TimeRemain;

    private void Awake()
    {
        // The game panel is loaded here so that Start can find its children by path.
        SceneInit.LoadUIPanel("pnl_Game");
        Instance = this;
        PlayerHeadIcon = new List<Image>();
        m_Player = new List<GameObject>();
    }

    private void Start()
    {
        GeZiColor = new Color[9]
        {
        new Color(1f, 0f, 0f, 1f),
        new Color(1f, 0.5f, 0f, 1f),
        new Color(1f, 1f, 0f, 1f),
        new Color(0f, 1f, 0f, 1f),
        new Color(0f, 1f, 1f, 1f),
        new Color(0f, 0.5f, 1f, 1f),
        new Color(0.5f, 0f, 1f, 1f),
        new Color(1f, 0f, 1f, 1f),
        new Color(1f, 0.5f, 0.5f, 1f)
        };
        Imgbg_gz1 = Resources.Load<Image>("UI/bg_gz1");
        Imgbg_gz2 = Resources.Load<Image>("UI/bg_gz2");
        GeZiSpriteList = new Sprite[9];
        for (int i = 0; i < GeZiSpriteList.Length; i++)
        {
            // Sprites are loaded from files named 1 to 9, so the sprite at index i matches tile
            // type i + 1.
            GeZiSpriteList[i] = Resources.Load<Sprite>("UI/GeZiPic/" + (i + 1));
        }

        MusicHelper.GetInstance().PlayMusic("GameBg", true);
        ImgOutBg = base.transform.Find("pnl_Game/ImgOutBg");
        BtnOutRoom = base.transform.Find("pnl_Game/ImgOutBg/Image/BtnOutRoom").GetComponent<Button>();
        TxtScore = base.transform.Find("pnl_Game/ImgOutBg/Image/TxtScore").GetComponent<Text>();
        BtnOutRoom.onClick.AddListener(OnTableLeave);
        GeZiPrefab = Resources.Load("Prefabs/GeZi") as GameObject;
        InitPos = new Transform[HengSpace, ShuSpace];
        GameStartPos = new Transform[HengSpace, ShuSpace];
        allGeZiList = new List<List<GeZi>>();
        // Every slot starts null; a slot is filled only when GameStartAnim or ShowGeZi places a
        // tile there, and the board logic assumes one of them has run.
        for (int j = 0; j < HengSpace; j++)
        {
            allGeZiList.Add(new List<GeZi>());
            for (int k = 0; k < ShuSpace; k++)
            {
                allGeZiList[j].Add(null);
            }
        }

        InitPosVec3 = new List<Transform>();
        GameStartPosVec3 = new List<Transform>();
        BtnBack = base.transform.Find("pnl_Game/BtnBack").GetComponent<Button>();
        BtnRestart = base.transform.Find("pnl_Game/BtnRestart").GetComponent<Button>();
        TxtReMain = base.transform.Find("pnl_Game/TimeRemain").GetComponent<Text>();
        TimeBar = base.transform.Find("pnl_Game/TimeBar").GetComponent<Slider>();
        Btnfresh = base.transform.Find("pnl_Game/BtnFresh").GetComponent<Button>();
        Btnfresh.onClick.AddListener(OnClickFresh);
        BtnBack.onClick.AddListener(LeaveRoom);
        CoinTxt = base.transform.Find("pnl_Game/CoinBg/CoinTxt").GetComponent<Text>();
        DiamondTxt = base.transform.Find("pnl_Game/DiamondBg/DiamondTxt").GetComponent<Text>();
        ActionInfo = new sanxiao_action_info();
        // Children are taken in hierarchy order; TwoPosSet reads index hang * 7 + lie from these
        // lists, so each panel needs at least 49 children laid out in that order.
        Transform anchorPanel = base.transform.Find("pnl_Game/panelGameInit");
        for (int l = 0; l < anchorPanel.childCount; l++)
        {
            InitPosVec3.Add(anchorPanel.GetChild(l));
        }

        anchorPanel = base.transform.Find("pnl_Game/panelCurrent");
        for (int m = 0; m < anchorPanel.childCount; m++)
        {
            GameStartPosVec3.Add(anchorPanel.GetChild(m));
        }

        GeZiParent = base.transform.Find("pnl_Game/PanelGame");
        gameTable = UserManager.GetInstance().GameTable;
        // Each handler added here is removed in OnDestroy; the two lists must stay matched so
        // handlers do not outlive this screen.
        UserManager.GetInstance().OnSanXiaoTableLeave += OnTableLeave;
        UserManager.GetInstance().OnSanXiaoTableUserLeaveChanged += OnUserLeaveChanged;
        UserManager.GetInstance().OnSanXiaoTableUserDataChanged += OnUserDataChanged;
        UserManager.GetInstance().OnSanXiaoTableGameDataChanged += OnGameDataChanged;
        UserManager.GetInstance().OnSanXiaoTableResultDataChange += OnResultDataChange;

        // Ready is requested first, then the current game state is applied once in case the table
        // has already started, then seat 0's info is shown.
        ReadyStart();
        OnGameDataChanged();
        OnUserDataChanged();


    }

    /// <summary>
    /// Builds the board with a drop-in: each server tile is spawned at its InitPos anchor and
    /// tweened to its GameStartPos anchor. Tiles are placed by each entry's own PosX and PosY, so
    /// list order does not matter, but only the last entry's tween triggers DelectGeZi; all tweens
    /// share one duration, so the check follows the drop.
    /// </summary>
    private void GameStartAnim()
    {
        TwoPosSet();
        for (int i = 0; i < gameTable.GameUsers[gameTable.PosSelfUser].SanXiaoDataInfo.Count; i++)
        {
            GameObject geZiObject = PoolManager.GetInstance().GetGameObject("GeZi", GeZiParent);
            geZiObject.gameObject.SetActive(value: true);
            geZiObject.transform.localScale = Vector3.one;
            geZiObject.transform.position = InitPos[gameTable.GameUsers[gameTable.PosSelfUser].SanXiaoDataInfo[i].PosX, gameTable.GameUsers[gameTable.PosSelfUser].SanXiaoDataInfo[i].PosY].position;
            // The loop variable is copied so each completion callback sees its own index, not the
            // final loop value.
            int index = i;
            geZiObject.transform.DOMove(GameStartPos[gameTable.GameUsers[gameTable.PosSelfUser].SanXiaoDataInfo[i].PosX, gameTable.GameUsers[gameTable.PosSelfUser].SanXiaoDataInfo[i].PosY].position, AnimSpeedDown).OnComplete(delegate
            {
                if (index == gameTable.GameUsers[gameTable.PosSelfUser].SanXiaoDataInfo.Count - 1)
                {
                    DelectGeZi();
                }
            });
            geZiObject.AddComponent<GeZi>();
            GeZi component = geZiObject.GetComponent<GeZi>();
            component.SetGeZiHangLieNumber(gameTable.GameUsers[gameTable.PosSelfUser].SanXiaoDataInfo[i].PosX, gameTable.GameUsers[gameTable.PosSelfUser].SanXiaoDataInfo[i].PosY);
            int dateType = gameTable.GameUsers[gameTable.PosSelfUser].SanXiaoDataInfo[i].DateType;
            component.SetTag(dateType, GeZiColor[dateType - 1], GeZiSpriteList[dateType - 1]);
            component.Init(GameStartPos[gameTable.GameUsers[gameTable.PosSelfUser].SanXiaoDataInfo[i].PosX, gameTable.GameUsers[gameTable.PosSelfUser].SanXiaoDataInfo[i].PosY].position);
            component.SetIsShow();
            // Registers the tile in the model at its server coordinates; later swaps and falls
            // move tiles only through this table.
            allGeZiList[gameTable.GameUsers[gameTable.PosSelfUser].SanXiaoDataInfo[i].PosX][gameTable.GameUsers[gameTable.PosSelfUser].SanXiaoDataInfo[i].PosY] = component;
        }
    }

    private void OnDestroy()
    {
        UserManager.GetInstance().OnSanXiaoTableLeave -= OnTableLeave;
        UserManager.GetInstance().OnSanXiaoTableUserLeaveChanged -= OnUserLeaveChanged;
        UserManager.GetInstance().OnSanXiaoTableUserDataChanged -= OnUserDataChanged;
        UserManager.GetInstance().OnSanXiaoTableGameDataChanged -= OnGameDataChanged;
        UserManager.GetInstance().OnSanXiaoTableResultDataChange -= OnResultDataChange;
    }

    private void OnResultDataChange(sanxiao_game_result_ntf stNtf)
    {
        ImgOutBg.gameObject.SetActive(value: true);
        // Only the first score entry is shown.
        TxtScore.text = "得分:" + stNtf.ScoreList[0].ScorePergame;
    }

    /// <summary>
    /// Resets the seat's avatar to the default sprite and hides its player object; posView indexes
    /// the on-screen seat lists.
    /// </summary>
    public void OnUserLeaveChanged(int posView)
    {
        m_PlayerHeadIcon[posView].GetComponent<Image>().sprite = DefaultImg;
        m_Player[posView].gameObject.SetActive(value: false);
    }

    /// <summary>
    /// Used both by the result panel button and by the table-leave event; local table state is
    /// reset before returning to the lobby.
    /// </summary>
    public void OnTableLeave()
    {
        MusicHelper.GetInstance().PlayEffect("common_click");
        if (gameTable != null)
        {
            gameTable.Reset();
        }

        SceneInit.LoadScene(SceneInit.SceneType.SCENE_TYPE_LOBBY);
    }

    public void OnGameDataChanged()
    {
        // The countdown restarts from the table's value on every game-data event, truncated to
        // whole seconds.
        TimeRemain = (int)gameTable.TimeReMain;
        // The drop-in plays only for a fresh start; a rejoin into a running game is drawn by
        // ShowUserInfo through ShowGeZi instead.
        if (gameTable.TableStates == GameTableStatus.Start && gameTable.Is_game_init_start)
        {
            GameStartAnim();
        }
    }

    public void LeaveRoom()
    {
        // This only sends the leave request; the scene change is done by OnTableLeave.
        UserManager.GetInstance().Game_mgr.SanXiaoTableLeaveRoom(gameTable.TableID, gameTable.PosSelfUser, GameSanxiaoType.Normal);
    }

    /// <summary>
    /// On Android, iOS and macOS players, losing focus reports the player as away; regaining focus
    /// logs in again while the game is not over, and otherwise clears the away state.
    /// </summary>
    public void OnApplicationFocus(bool focus)
    {
        if (Application.platform == RuntimePlatform.Android || Application.platform == RuntimePlatform.IPhonePlayer || Application.platform == RuntimePlatform.OSXPlayer)
        {
            if (focus)
            {
                if (gameTable.TableStates != GameTableStatus.End)
                {
                    UserManager.GetInstance().AutoReLogin();
                }
                else
                {
                    UserManager.GetInstance().Game_mgr.SanXiaoTableAwayReq(gameTable.TableID, gameTable.PosSelfUser, GameSanxiaoType.Normal, false);
                }
            }
            else
            {
                UserManager.GetInstance().Game_mgr.SanXiaoTableAwayReq(gameTable.TableID, gameTable.PosSelfUser, GameSanxiaoType.Normal, true);
            }
        }
    }

    /// <summary>
    /// With no list, only seat 0 is refreshed, since the loop runs once; with a list, each listed
    /// seat index is refreshed. Exceptions are logged, and in the list case one failing seat does
    /// not stop the rest.
    /// </summary>
    public void OnUserDataChanged(List<int> arr = null)
    {
        if (arr == null)
        {
            try
            {
                for (int i = 0; i < 1; i++)
                {
                    GameUser gameUser = gameTable.GameUsers[i];
                    ShowUserInfo(gameUser);
                }

                return;
            }
            catch (Exception ex)
            {
                DebugLog.Log(ex.ToString());
                return;
            }
        }

        for (int j = 0; j < arr.Count; j++)
        {
            try
            {
                GameUser gameUser = gameTable.GameUsers[arr[j]];
                ShowUserInfo(gameUser);
            }
            catch (Exception ex)
            {
                DebugLog.Log(ex.ToString());
            }
        }
    }

    /// <summary>
    /// Applies one user's data: hides an empty seat, redraws the board on a self rejoin, updates
    /// coin and diamond text, and plays out the user's last action.
    /// </summary>
    public void ShowUserInfo(GameUser gameUser)
    {
        if (gameUser != null)
        {
            // UserID 0 with a valid position is treated as an empty seat.
            if (gameUser.UserID == 0L && gameUser.PosID >= 0)
            {
                m_Player[gameUser.PosView].gameObject.SetActive(value: false);
            }

            // Rejoin case: the game is running but was not freshly started, and the re-entering
            // seat is this player, so the board is rebuilt in place without the drop-in.
            if (gameTable.TableStates == GameTableStatus.Start && !gameTable.Is_game_init_start && gameTable.PosReEnter != -1 && gameTable.PosSelfUser == gameTable.PosReEnter)
            {
                ShowGeZi(gameUser);
            }

            CoinTxt.text = gameUser.scoreCurrent.ToString();
            DiamondTxt.text = UserManager.GetInstance().User_self.Diamond.ToString();
            // An Exchange action carries the list of cells to clear, which starts the
            // shrink-fall-refill chain.
            if (gameUser.UserActionType == ProtocolCs.SanXiaoActionType.Exchange)
            {
                DoChangeOKfFallGeZi(gameUser.Action_info);
            }

            // After a refresh every tile is retagged from the current server data and the new
            // board is checked for runs, which may start a clear.
            if (gameUser.UserActionType == ProtocolCs.SanXiaoActionType.Refresh)
            {
                Dialog.ShowPopup("刷新成功!", null);
                ShowAll();
                DelectGeZi();
            }
        }
    }

    /// <summary>
    /// Lays out the full board at once from server data, reading entry i * 7 + j for cell [i][j],
    /// so it relies on the list being ordered by hang then lie, unlike GameStartAnim, which reads
    /// PosX and PosY. It ends with a run check.
    /// </summary>
    private void ShowGeZi(GameUser gameUser)
    {
        TwoPosSet();
        int dateType = 0;
        for (int i = 0; i < HengSpace; i++)
        {
            for (int j = 0; j < ShuSpace; j++)
            {
                GameObject geZiObject = PoolManager.GetInstance().GetGameObject("GeZi", GeZiParent);
                geZiObject.gameObject.SetActive(value: true);
                geZiObject.transform.localScale = Vector3.one;
                geZiObject.transform.position = InitPos[i, j].position;
                geZiObject.transform.position = GameStartPos[i, j].position;
                geZiObject.AddComponent<GeZi>();
                GeZi component = geZiObject.GetComponent<GeZi>();
                component.SetGeZiHangLieNumber(i, j);
                dateType = gameTable.GameUsers[gameTable.PosSelfUser].SanXiaoDataInfo[i * ShuSpace + j].DateType;
                component.SetTag(dateType, GeZiColor[dateType - 1], GeZiSpriteList[dateType - 1]);
                component.Init(GameStartPos[i, j].position);
                component.SetIsShow();
                allGeZiList[i][j] = component;
            }
        }

        DelectGeZi();
    }

    /// <summary>
    /// Formats the countdown and fills the bar with the fraction of time left. Above 60 seconds it
    /// shows minutes and seconds, so 125 gives 02:05; otherwise it shows 00 and the seconds, so
    /// exactly 60 shows 00:60.
    /// </summary>
    private void ShowReMainTime()
    {
        if (TimeRemain > 60)
        {
            int minutes = TimeRemain / 60;
            int seconds = TimeRemain % 60;
            TxtReMain.text = string.Format("{0:00}:{1:00}", minutes, seconds);
        }
        else
        {
            TxtReMain.text = $"00:{TimeRemain:D2}";
        }

        // timeUsed is time gone, so the bar works out to TimeRemain / TimeRemainTotal: 30 left of 120
        // gives 1 - 90/120 = 0.25. A total of zero or less shows a full bar and avoids dividing by
        // zero.
        float timeUsed = (float)gameTable.TimeRemainTotal - TimeRemain;
        if (gameTable.TimeRemainTotal > 0)
        {
            TimeBar.value = 1f - timeUsed / gameTable.TimeRemainTotal;
        }
        else
        {
            TimeBar.value = 1f;
        }
    }

    /// <summary>
    /// Maps the flat anchor lists into [hang, lie] grids using entry hang * 7 + lie; cell [2, 3]
    /// takes child 17. Each list needs 49 entries.
    /// </summary>
    private void TwoPosSet()
    {
        for (int i = 0; i < HengSpace; i++)
        {
            for (int j = 0; j < ShuSpace; j++)
            {
                InitPos[i, j] = InitPosVec3[i * ShuSpace + j];
                GameStartPos[i, j] = GameStartPosVec3[i * ShuSpace + j];
            }
        }
    }

    /// <summary>
    /// UserManager.Update is called every frame from here. The countdown ticks once a full second
    /// has accumulated; the accumulator is reset to 0 rather than reduced by 1, so that frame's
    /// leftover fraction is dropped. Ticking stops at 0.
    /// </summary>
    private void Update()
    {
        UserManager.GetInstance().Update();
        if (TimeRemain > 0)
        {
            TimeReduce += Time.deltaTime;
            if (TimeReduce >= 1f)
            {
                TimeReduce = 0f;
                TimeRemain--;
                ShowReMainTime();
            }
        }
    }

    public void HideMaskPanel()
    {
    }

    /// <summary>
    /// Handles a move of ClickGeZi toward dir. It is ignored while busy, and a move off the board
    /// edge finds no neighbour and does nothing. Otherwise the lock is taken, the pair is recorded
    /// with pre-swap coordinates, the model is swapped and the move is animated.
    /// </summary>
    public void OnGeZiTouch(GeZi ClickGeZi, DIR dir)
    {
        if (!GeZiIsDoAction)
        {
            GeZi changeGeZi = GetChangeGeZi(ClickGeZi, dir);
            if (changeGeZi == null)
            {
                Debug.Log("要交换的格子为空");
                return;
            }

            GeZiIsDoAction = true;
            SetActionInfo(ClickGeZi, changeGeZi);
            ExchangeTwoPieceState(ClickGeZi, changeGeZi);
            GeZiChangeAnim(ClickGeZi, changeGeZi);
        }
    }

    /// <summary>
    /// Moves each tile to the other's resting point and then stores that point as its new resting
    /// position. Start positions are captured first so each callback uses the pre-swap value even
    /// if the other callback has already run Init. Only the second tween's callback checks for
    /// runs, and the swap-back passes IsNoDelect so a rejected swap is not checked again.
    /// </summary>
    private void GeZiChangeAnim(GeZi ClickGeZi, GeZi ChangeGeZi, bool IsNoDelect = false)
    {
        MusicHelper.GetInstance().PlayEffect("Move1");
        Vector3 ChangeGeziPosInit = ChangeGeZi.GetPosInit;
        Vector3 ClickGeziPosInit = ClickGeZi.GetPosInit;
        ClickGeZi.transform.DOMove(ChangeGeZi.GetPosInit, AnimSpeedChangeGeZi).OnComplete(delegate
        {
            GeZiIsDoAction = false;
            ClickGeZi.Init(ChangeGeziPosInit);
        });
        ChangeGeZi.transform.DOMove(ClickGeZi.GetPosInit, AnimSpeedChangeGeZi).OnComplete(delegate
        {
            // Both callbacks clear the lock; when runs are checked, DelectGeZi sets it again
            // straight away.
            GeZiIsDoAction = false;
            ChangeGeZi.Init(ClickGeziPosInit);
            if (!IsNoDelect)
            {
                DelectGeZi(ClickGeZi, ChangeGeZi);
            }
        });
    }

    /// <summary>
    /// Called before the model swap, so DateClick and DateTarget carry each tile's original
    /// coordinates and type.
    /// </summary>
    public void SetActionInfo(GeZi ClickGeZi, GeZi ChangeGeZi)
    {
        ActionInfo = new sanxiao_action_info();
        sanxiao_data_info dateClick = new sanxiao_data_info
        {
            PosX = ClickGeZi.GetHang,
            PosY = ClickGeZi.GetLie,
            DateType = (int)ClickGeZi.GetType
        };
        ActionInfo.DateClick = dateClick;
        dateClick = new sanxiao_data_info
        {
            PosX = ChangeGeZi.GetHang,
            PosY = ChangeGeZi.GetLie,
            DateType = (int)ChangeGeZi.GetType
        };
        ActionInfo.DateTarget = dateClick;
    }

    public void SetGeZiInfoToServer()
    {
    }

    /// <summary>
    /// Finds every run of three or more. With no run, the lock is released and, if the check
    /// followed a player swap, the pair is swapped back and animated with no further check; an
    /// automatic check just ends. With runs, each matched cell is sent once and the lock is left
    /// set; DoChangeOKfFallGeZi clears it after the clear animation.
    /// </summary>
    public void DelectGeZi(GeZi ClickGeZi = null, GeZi ChangeGeZi = null)
    {
        GeZiIsDoAction = true;
        List<GeZi> horizontaiLines = getHorizontaiLines();
        List<GeZi> verticalLines = getVerticalLines();
        if (horizontaiLines.Count + verticalLines.Count == 0)
        {
            GeZiIsDoAction = false;
            if (ClickGeZi != null)
            {
                GeZiIsDoAction = true;
                ExchangeTwoPieceState(ClickGeZi, ChangeGeZi);
                GeZiChangeAnim(ClickGeZi, ChangeGeZi, IsNoDelect: true);
            }

            return;
        }

        // A tile in both a row run and a column run, such as the corner of an L shape, is added
        // only once.
        List<GeZi> list = new List<GeZi>();
        for (int i = 0; i < horizontaiLines.Count; i++)
        {
            if (!list.Contains(horizontaiLines[i]))
            {
                list.Add(horizontaiLines[i]);
            }
        }

        for (int j = 0; j < verticalLines.Count; j++)
        {
            if (!list.Contains(verticalLines[j]))
            {
                list.Add(verticalLines[j]);
            }
        }

        int added = 0;
        int flatIndex = -1;
        // IsAuto is true in both cases; a player swap keeps the pair set by SetActionInfo, while
        // an automatic check sends null for both.
        ActionInfo.DateList.Clear();
        ActionInfo.IsAuto = true;
        if (ClickGeZi == null)
        {
            ActionInfo.DateClick = null;
            ActionInfo.DateTarget = null;
            ActionInfo.IsAuto = true;
        }

        for (int k = 0; k < list.Count; k++)
        {
            added++;
            // Flat index into the server list: a tile at hang 2, lie 3 gives 2 * 7 + 3 = 17. The
            // entry sent is the server's record for that cell, not one built from the tile.
            flatIndex = list[k].GetHang * HengSpace + list[k].GetLie;
            ActionInfo.DateList.Add(gameTable.GameUsers[gameTable.PosSelfUser].SanXiaoDataInfo[flatIndex]);
            // The request goes out once, after the last tile is added.
            if (added == list.Count)
            {
                UserManager.GetInstance().Game_mgr.SanXiaoActionReq(gameTable.TableID, gameTable.PosSelfUser, GameSanxiaoType.Normal, ActionInfo, SanXiaoActionType.Exchange);
            }
        }
    }

    /// <summary>
    /// Refresh costs diamonds and needs confirmation. Conditions are checked before the dialog and
    /// again in its callback, because the table state or the lock may change while the dialog is
    /// open. A busy board, or any state other than waiting-to-start, gets the wait-for-animation
    /// message.
    /// </summary>
    private void OnClickFresh()
    {
        MusicHelper.GetInstance().PlayEffect("common_click");
        if (!GeZiIsDoAction && gameTable.TableStates == GameTableStatus.Start)
        {
            Dialog.ShowMessage("确定消耗10钻石刷新?", null, null);
            Dialog.ShowMessage("确定消耗10钻石刷新？", null, delegate
            {
                if (!GeZiIsDoAction && gameTable.TableStates == GameTableStatus.Start)
                {
                    UserManager.GetInstance().Game_mgr.SanXiaoActionReq(gameTable.TableID, gameTable.PosSelfUser, GameSanxiaoType.Normal, null, SanXiaoActionType.Refresh);
                }
                else if (gameTable.TableStates == GameTableStatus.Waitstart)
                {
                    Dialog.ShowPopup("游戏未开始!", null);
                }
                else
                {
                    Dialog.ShowPopup("请动画结束后刷新!", null);
                }
            }, Dialog.DialogButton.OKCancel, CommonText.cancel);
        }
        else if (gameTable.TableStates == GameTableStatus.Waitstart)
        {
            Dialog.ShowPopup("游戏未开始!", null);
        }
        else
        {
            Dialog.ShowPopup("请动画结束后刷新!", null);
        }
    }

    /// <summary>
    /// Shrinks every listed cell to zero scale over 0.5 s and marks it hidden at once, so fallGeZi
    /// sees the holes. When the last shrink ends, the lock is released and the fall starts; an
    /// empty list starts no tween and so no fall.
    /// </summary>
    private void DoChangeOKfFallGeZi(sanxiao_action_info Info)
    {
        int finish = 0;
        MusicHelper.GetInstance().PlayEffect("DelectGeZi");
        for (int i = 0; i < Info.DateList.Count; i++)
        {
            // finish is shared by all callbacks through the closure, so it counts completed
            // tweens.
            allGeZiList[Info.DateList[i].PosX][Info.DateList[i].PosY].transform.DOScale(Vector3.zero, 0.5f).OnComplete(delegate
            {
                finish++;
                if (finish == Info.DateList.Count)
                {
                    GeZiIsDoAction = false;
                    fallGeZi();
                }
            });
            allGeZiList[Info.DateList[i].PosX][Info.DateList[i].PosY].isShow = false;
        }
    }

    /// <summary>
    /// Settles each column (fixed hang) so shown tiles sit at the lowest lie and hidden ones above.
    /// Each pass swaps a hidden tile with a shown one directly above it, in the model and in
    /// resting positions, until a pass makes no swap. Lies 0 to 3 as shown, hidden, hidden, shown:
    /// pass one swaps 2 and 3, pass two swaps 1 and 2, leaving shown, shown, hidden, hidden.
    /// </summary>
    private void fallGeZi()
    {
        GeZiIsDoAction = true;
        bool settled = false;
        while (!settled)
        {
            settled = true;
            for (int i = 0; i < ShuSpace - 1; i++)
            {
                for (int j = 0; j < HengSpace; j++)
                {
                    if (!allGeZiList[j][i].isShow && allGeZiList[j][i + 1].isShow)
                    {
                        ExchangeTwoPieceState(allGeZiList[j][i], allGeZiList[j][i + 1]);
                        ExchangeTwoPiecePos(allGeZiList[j][i], allGeZiList[j][i + 1]);
                        settled = false;
                    }
                }
            }
        }

        // Tiles whose resting position now differs from their transform need a move; this includes
        // hidden tiles, which travel at zero scale to their new cells.
        List<GeZi> list = new List<GeZi>();
        for (int k = 0; k < HengSpace; k++)
        {
            for (int l = 0; l < ShuSpace; l++)
            {
                if (allGeZiList[k][l].GetPosInit != allGeZiList[k][l].transform.position)
                {
                    list.Add(allGeZiList[k][l]);
                }
            }
        }

        // finished and total are captured by the callbacks; the refill starts when the last move
        // ends, or at once if nothing moved.
        int finished = 0;
        int total = list.Count;
        for (int m = 0; m < total; m++)
        {
            list[m].transform.DOMove(list[m].GetPosInit, 0.25f).OnComplete(delegate
            {
                finished++;
                if (finished == total)
                {
                    GeZiIsDoAction = false;
                    AddGeZi();
                }
            });
        }

        if (total == 0)
        {
            GeZiIsDoAction = false;
            AddGeZi();
        }
    }

    /// <summary>
    /// Pops every hidden tile back to full size and marks it shown; ShowAll, called for each tile,
    /// retags the whole board so every cell shows the type now held in server data. When the last
    /// pop ends, the lock is set and DelectGeZi looks for cascade runs. With no hidden tiles no
    /// tween runs, so no run check follows and the lock set here stays set.
    /// </summary>
    private void AddGeZi()
    {
        GeZiIsDoAction = true;
        List<GeZi> list = new List<GeZi>();
        for (int i = 0; i < HengSpace; i++)
        {
            for (int j = 0; j < ShuSpace; j++)
            {
                if (!allGeZiList[i][j].isShow)
                {
                    list.Add(allGeZiList[i][j]);
                }
            }
        }

        int finished = 0;
        int total = list.Count;
        for (int k = 0; k < total; k++)
        {
            list[k].transform.DOScale(Vector3.one, AnimSpeedChangeGeZi).OnComplete(delegate
            {
                finished++;
                if (finished == total)
                {
                    GeZiIsDoAction = true;
                    DelectGeZi();
                }
            });
            list[k].SetIsShow();
            ShowAll();
        }
    }

    /// <summary>
    /// Sets each tile's type, colour and sprite from the current server list, looked up by each
    /// entry's PosX and PosY.
    /// </summary>
    private void ShowAll()
    {
        for (int i = 0; i < gameTable.GameUsers[gameTable.PosSelfUser].SanXiaoDataInfo.Count; i++)
        {
            allGeZiList[gameTable.GameUsers[gameTable.PosSelfUser].SanXiaoDataInfo[i].PosX][gameTable.GameUsers[gameTable.PosSelfUser].SanXiaoDataInfo[i].PosY].SetTag(gameTable.GameUsers[gameTable.PosSelfUser].SanXiaoDataInfo[i].DateType, GeZiColor[gameTable.GameUsers[gameTable.PosSelfUser].SanXiaoDataInfo[i].DateType - 1], GeZiSpriteList[gameTable.GameUsers[gameTable.PosSelfUser].SanXiaoDataInfo[i].DateType - 1]);
        }
    }

    /// <summary>
    /// Row runs: for each hang, scans along lie and collects each stretch of three or more equal
    /// types, jumping past each stretch. A scan starts only at lie 0 to 4, since a stretch from 5
    /// or 6 is too short. For types A A A B B C C, lies 0 to 2 are added, the next scan at 3 finds
    /// a stretch of 2, and scanning stops at 5.
    /// </summary>
    private List<GeZi> getHorizontaiLines()
    {
        List<GeZi> list = new List<GeZi>();
        for (int i = 0; i < HengSpace; i++)
        {
            int start = 0;
            while (start < ShuSpace - 2)
            {
                SanXiaoDateType type = allGeZiList[i][start].GetType;
                int runLength = 1;
                for (int j = start + 1; j < HengSpace && allGeZiList[i][j].GetType == type; j++)
                {
                    runLength++;
                }

                if (runLength >= 3)
                {
                    for (int k = 0; k < runLength; k++)
                    {
                        list.Add(allGeZiList[i][start + k]);
                    }
                }

                start += runLength;
            }
        }

        return list;
    }

    /// <summary>
    /// 请求准备。
    /// </summary>
    public void ReadyStart(bool isStartInScene = true)
    {
        // Readiness is requested only while the table waits to start and the caller allows it;
        // Start calls this with the default true.
        if (gameTable.TableStates == GameTableStatus.Waitstart && isStartInScene)
        {
            UserManager.GetInstance().Game_mgr.TableReadyReq((int)gameTable.TableID, gameTable.PosSelfUser, (int)GameSanxiaoType.Normal);
        }
    }

    /// <summary>
    /// Column runs: the mirror of getHorizontaiLines, fixing lie and scanning along hang with the
    /// same start limit and skipping.
    /// </summary>
    private List<GeZi> getVerticalLines()
    {
        List<GeZi> list = new List<GeZi>();
        for (int i = 0; i < HengSpace; i++)
        {
            int start = 0;
            while (start < ShuSpace - 2)
            {
                SanXiaoDateType type = allGeZiList[start][i].GetType;
                int runLength = 1;
                for (int j = start + 1; j < ShuSpace && allGeZiList[j][i].GetType == type; j++)
                {
                    runLength++;
                }

                if (runLength >= 3)
                {
                    for (int k = 0; k < runLength; k++)
                    {
                        list.Add(allGeZiList[start + k][i]);
                    }
                }

                start += runLength;
            }
        }

        return list;
    }

    /// <summary>
    /// Swaps two tiles' model slots and stored coordinates; transforms and resting positions are
    /// untouched. Slots are written first using the old coordinates, and the click tile's
    /// coordinates are saved before being overwritten.
    /// </summary>
    private void ExchangeTwoPieceState(GeZi ClickGeze, GeZi ChangeGeZi)
    {
        allGeZiList[ClickGeze.GetHang][ClickGeze.GetLie] = ChangeGeZi;
        allGeZiList[ChangeGeZi.GetHang][ChangeGeZi.GetLie] = ClickGeze;
        int hang = ClickGeze.GetHang;
        int lie = ClickGeze.GetLie;
        ClickGeze.SetGeZiHangLieNumber(ChangeGeZi.GetHang, ChangeGeZi.GetLie);
        ChangeGeZi.SetGeZiHangLieNumber(hang, lie);
    }

    /// <summary>
    /// Swaps only the two resting positions; the transforms move later, when fallGeZi tweens them.
    /// </summary>
    private void ExchangeTwoPiecePos(GeZi ClickGezi, GeZi ChangeGeZi)
    {
        Vector3 getPosInit = ClickGezi.GetPosInit;
        ClickGezi.Init(ChangeGeZi.GetPosInit);
        ChangeGeZi.Init(getPosInit);
    }

    /// <summary>
    /// LEFT and RIGHT step the hang coordinate, UP and DOWN step lie, within bounds 0 to 6 for the
    /// 7×7 board; a step off the edge returns null.
    /// </summary>
    public GeZi GetChangeGeZi(GeZi ClickGeZi, DIR dir)
    {
        int hang = ClickGeZi.GetHang;
        int lie = ClickGeZi.GetLie;
        switch (dir)
        {
            case DIR.LEFT:
                if (ClickGeZi.GetHang > 0)
                {
                    return allGeZiList[hang - 1][lie];
                }

                break;
            case DIR.RIGHT:
                if (ClickGeZi.GetHang < 6)
                {
                    return allGeZiList[hang + 1][lie];
                }

                break;
            case DIR.UP:
                if (ClickGeZi.GetLie < 6)
                {
                    return allGeZiList[hang][lie + 1];
                }

                break;
            case DIR.DOWN:
                if (ClickGeZi.GetLie > 0)
                {
                    return allGeZiList[hang][lie - 1];
                }

                break;
        }

        return null;
    }
}

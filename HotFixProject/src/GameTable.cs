/*
 * Holds the client's copy of one match-three table: status, id, timers, re-entry seat, user count
 * and an array of GameUser seats sized by DEF_GAMETABLE_MAX_USER. UpdateGameTableInfo applies a
 * server notification in a fixed order. It clears a leaving seat, copies base table info, updates
 * each listed avatar while finding the local player's seat, assigns view slots, and then raises
 * UserManager's leave, game-data and user-data events. If the notification marks the local seat as
 * re-entering, it loads the game scene. UpdateGameResultInfo records the end type and forwards the
 * result through UserManager.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using ProtocolCs;

public class GameTable
{
    /// <summary>
    /// The table has one seat, so the only valid chair index is 0.
    /// </summary>
    public const int DEF_GAMETABLE_MAX_USER = 1;
    public GameUser[] GameUsers { get { return gameUsers; } }
    public ulong TableID { get { return tableId; } }
    public int PosCurrent { get { return posCurrent; } }
    public int PosCreator { get { return posCreator; } }

    public long TimeReMain { get { return timeRemain; } }
    public long TimeRemainTotal { get { return timeRemainTotal; } }

    public List<int> ScoreAddNumList { get { return scoreAddNumList; } }
    public int ScoreAddNumIndex { get { return scoreAddNumIndex; } }
    public int ScoreGenZhu { get { return scoreGenZhu; } }
    public bool ScoreCadAdd { get { return scoreCadAdd; } }

    public int PosReEnter { get { return posReEnter; } }

    public bool Is_game_init_start { get { return is_game_init_start; } }
    public int UserCount { get { return userCount; } }
    public int PosSelfUser { get { return posSelfUser; } }

    public GameTableStatus TableStates { get { return tableStates; } }





    public GameTable()
    {
        // Init resets scalar state only, and the seat array is created after it, so Init must not
        // touch gameUsers.
        Init();
        gameUsers = new GameUser[DEF_GAMETABLE_MAX_USER];
        for (int i = 0; i < DEF_GAMETABLE_MAX_USER; ++i)
        {
            gameUsers[i] = new GameUser();
        }
    }

    public void Init()
    {
        tableStates = GameTableStatus.Waitstart;

        tableId = 0;
        posCurrent = -1;
        posCreator = -1;
        timeRemain = 0;
        timeRemainTotal = 0;


        scoreAddNumList = new List<int>();
        scoreAddNumIndex = 0;
        scoreGenZhu = 0;
        scoreCadAdd = true;


        posReEnter = -1;
        is_game_init_start = true;


        userCount = 0;
        posSelfUser = -1;
    }

    public void Reset()
    {
        // Adds what Init skips: each existing seat is re-initialised in place rather than
        // replaced.
        Init();
        for (int i = 0; i < DEF_GAMETABLE_MAX_USER; ++i)
        {
            if (gameUsers[i] != null)
            {
                gameUsers[i].Init();
            }
        }
    }



    /// <summary>
    /// Maps a server chair index to a screen slot relative to the local seat, returning -1 for
    /// chairs out of range.
    /// </summary>
    public int SwitchChairIDToViewID(int chairID)
    {
        if (chairID < 0 || chairID >= DEF_GAMETABLE_MAX_USER)
        {
            return -1;
        }

        // With one seat the modulus is 1, so every valid chair maps to 0. For example, chair 0
        // with posSelfUser -1 gives (1 - (0 - -1)) % 1 = 0.
        return (1 - (chairID - posSelfUser)) % DEF_GAMETABLE_MAX_USER;
    }

    public void UpdateGameTableInfo(sanxiao_gameinfo_ntf gameInfoNotify)
    {
        List<int> updatedPosList = new List<int>();

        bool needTriggerUserDataChange = false;
        int changedUserViewPos = -1;

        // PosLeave and each AvatarPos index gameUsers directly, so each must be -1 (for none) or a
        // valid seat index.
        if (gameInfoNotify.PosLeave != -1)
        {
            // The view slot is read before ResetOnLeave so the leave event can name it;
            // ResetOnLeave does not clear PosView.
            changedUserViewPos = gameUsers[gameInfoNotify.PosLeave].PosView;
            gameUsers[gameInfoNotify.PosLeave].ResetOnLeave();
            needTriggerUserDataChange = true;
        }

        bool needTriggerGameDataChange = false;
        if (gameInfoNotify.BaseInfo != null)
        {
            // Status values outside 0..2 are ignored, and the previous status is kept.
            if (null != gameInfoNotify.BaseInfo && gameInfoNotify.BaseInfo.TableStat >= 0 && gameInfoNotify.BaseInfo.TableStat < (int)GameTableStatus.Count)
            {
                tableStates = (GameTableStatus)gameInfoNotify.BaseInfo.TableStat;
            }

            needTriggerGameDataChange = true;
            tableId = gameInfoNotify.BaseInfo.Tableid;
            posReEnter = gameInfoNotify.BaseInfo.PosReEnter;

            userCount = gameInfoNotify.BaseInfo.GameUserCount;
            is_game_init_start = gameInfoNotify.BaseInfo.IsGameInitStart;
            // When base info is present, its timer fields overwrite both the remaining and the
            // total time.
            timeRemain = gameInfoNotify.BaseInfo.TimerInfo.TimerRemainTime;
            timeRemainTotal = gameInfoNotify.BaseInfo.TimerInfo.TimerTotalIntervalTime;
        }



        {
            bool hasUpdatedList = false;
            for (int i = 0; i < gameInfoNotify.AvatarList.Count; ++i)
            {
                hasUpdatedList = true;
                updatedPosList.Add(gameInfoNotify.AvatarList[i].AvatarPos);
                gameUsers[gameInfoNotify.AvatarList[i].AvatarPos].UpdateGameUser(gameInfoNotify.AvatarList[i]);
                // The seat whose user id matches the logged-in user becomes the self seat. If no
                // listed avatar matches, posSelfUser keeps its previous value.
                if (gameUsers[gameInfoNotify.AvatarList[i].AvatarPos].UserID == UserManager.GetInstance().User_self.UserID)
                {
                    posSelfUser = gameInfoNotify.AvatarList[i].AvatarPos;
                    gameUsers[gameInfoNotify.AvatarList[i].AvatarPos].IsSelfUser = true;
                }
            }

            for (int i = 0; i < DEF_GAMETABLE_MAX_USER; ++i)
            {
                // Only seats still at -1 get a view slot, so an assigned slot is kept until
                // GameUser.Init runs.
                if (gameUsers[i].PosView == -1)
                {
                    gameUsers[i].PosView = SwitchChairIDToViewID(i);
                }
            }

            // 通知有人离开
            try
            {
                // Events fire in the order leave, game data, user data. An exception from any
                // handler is logged and skips the later events, but the re-entry check below still
                // runs.
                if (needTriggerUserDataChange && UserManager.GetInstance().OnSanXiaoTableUserLeaveChanged != null)
                {
                    UserManager.GetInstance().OnSanXiaoTableUserLeaveChanged(changedUserViewPos);
                }
                // 触发事件
                if (needTriggerGameDataChange && UserManager.GetInstance().OnSanXiaoTableGameDataChanged != null)
                {
                    UserManager.GetInstance().OnSanXiaoTableGameDataChanged();
                }
                if (hasUpdatedList && UserManager.GetInstance().OnSanXiaoTableUserDataChanged != null)
                {
                    UserManager.GetInstance().OnSanXiaoTableUserDataChanged(updatedPosList);
                }
            }
            catch (Exception e)
            {

                DebugLog.Log(" 抛出异常 " + e);
            }
        }

        // Loads the game scene when this notification's base info marks the local seat as
        // re-entering; later notifications without base info keep the stored seat but load
        // nothing. The -1 test stops a match when both values are -1.
        if (gameInfoNotify.BaseInfo != null && posReEnter != -1 && PosReEnter == posSelfUser)
        {
            // 回到牌桌
            SceneInit.LoadScene(SceneInit.SceneType.SCENE_TYPE_GAME);
        }
    }

    public void UpdateGameResultInfo(sanxiao_game_result_ntf gameResultNotify)
    {
        bool needTriggerEventResultData = false;
        // The result event is raised only when ScoreList is present.
        if (gameResultNotify.ScoreList != null)
        {
            needTriggerEventResultData = true;
        }

        if (null != gameResultNotify && gameResultNotify.GameEndType >= 0 && gameResultNotify.GameEndType < (int)GameEndType.Count)
        {
            // End types outside 0..2 leave EndType unchanged.
            EndType = (GameEndType)gameResultNotify.GameEndType;
        }
        if (needTriggerEventResultData && UserManager.GetInstance().OnSanXiaoTableResultDataChange != null)
        {
            UserManager.GetInstance().OnSanXiaoTableResultDataChange(gameResultNotify);
        }
    }

    private GameUser[] gameUsers;
    private ulong tableId;
    private int posCurrent;
    private int posCreator;
    private long timeRemain;
    private long timeRemainTotal;
    private GameEndType EndType;

    private List<int> scoreAddNumList;
    private int scoreAddNumIndex;
    private int scoreGenZhu;
    private bool scoreCadAdd;
    private int posReEnter;
    private bool is_game_init_start;
    private int userCount;
    private GameTableStatus tableStates;
    private int posSelfUser;
}

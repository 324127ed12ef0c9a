/*
 * Holds one seat's player as the server reports it: id, position, scores, action and network
 * status, profile details and the raw match-three data lists. Init sets every field to an empty
 * default. ResetOnLeave clears only the identity, head icon and current score when the player
 * leaves. UpdateGameUser copies an avatar notification over the current values. Enum fields are
 * copied only when the incoming number is in 0..2, so out-of-range values keep the previous state.
 */
using System.Collections.Generic;
using UnityEngine;

using ProtocolCs;



public class GameUser
{

    /// <summary>
    /// Filled from ScoreChangePerAction and exposed through scoreChange.
    /// </summary>
    private int ScoreChange;
    /// <summary>
    /// Filled from ScoreChangePerGame and exposed through scoreCurrent.
    /// </summary>
    private int ScoreCurrent;
    public ulong UserID { get { return userID; } }
    public string Nickname { get { return nickname; } }
    public string HeadiconUrl { get { return headiconUrl; } }
    public AvatarGender Gender { get { return gender; } }
    public int PosID { get { return posID; } }
    public int PosView { get { return posView; } set { posView = value; } }
    public GameAvatarStatus UserStatus { get { return userStatus; } }

    public SanXiaoActionType UserActionType { get { return userActionType; } }
    public AvatarNetStatus UserNetStatus { get { return userNetStatus; } }
    public int ScoreCurr { get { return scoreCurr; } }



    public int scoreChange { get { return ScoreChange; } }
    public int scoreCurrent { get { return ScoreCurrent; } }
    public bool IsKanpai { get { return isKanpai; } }
    public int ScoreAddLast { get { return scoreAddLast; } }
    public List<uint> SelfCard { get { return selfCard; } set { selfCard = value; } }
    public bool IsMingPai { get { return isMingPai; } }
    public List<int> ScoreAddHistoryList { get { return scoreAddHistoryList; } }
    public string GpsJindu { get { return gpsJindu; } }
    public string GpsWeidu { get { return gpsWeidu; } }
    public string GpsDetail { get { return gpsDetail; } }
    public bool IsSelfUser { get { return isSelfUser; } set { isSelfUser = value; } }
    public bool IsUpdateDetailInfo { get { return isUpdateDetailInfo; } }
    public long Coin { get { return coin; } }
    public long Diamond { get { return diamond; } }

    public GameUser()
    {
        Init();
    }

    public void Init()
    {
        userID = 0;
        nickname = "";
        headiconUrl = "";
        gender = AvatarGender.GenderMale;
        scoreAddLast = 0;

        posID = -1;
        // -1 marks the view slot as unassigned, and GameTable fills such slots after each table
        // update.
        PosView = -1;

        ScoreChange = 0;
        ScoreCurrent = 0;
        // userStatus is set only here; UpdateGameUser writes the avatar status into userNetStatus
        // instead.
        userStatus = GameAvatarStatus.Count;
        userActionType = SanXiaoActionType.None;
        scoreCurr = 0;
        scoreAddHistoryList = new List<int>();


        isKanpai = false;

        scoreAddLast = 0;

        // selfCard is created by its field initializer, which runs before the constructor body, so
        // the list already exists on the first call. Clear empties that same list object.
        selfCard.Clear();
        userNetStatus = AvatarNetStatus.Online;
        // These lists are replaced with new instances, so references obtained earlier keep their
        // old contents.
        sanXiaoDataInfo = new List<sanxiao_data_info>();
        action_info = new sanxiao_action_info();

        changedateList = new List<sanxiao_data_info>();
        isMingPai = false;
        scoreAddHistoryList.Clear();

        gpsJindu = "";
        gpsWeidu = "";
        gpsDetail = "";

        isSelfUser = false;
        coin = 0;
        diamond = 0;
    }

    /// <summary>
    /// 玩家离开槽位了
    /// </summary>
    public void ResetOnLeave()
    {
        // Nickname, position, view slot and every other field keep their values.
        userID = 0;
        headiconUrl = "";
        scoreCurr = 0;
    }

    public void UpdateGameUser(sanxiao_avatar_info userinfo)
    {
        userID = userinfo.AvatarId;
        posID = userinfo.AvatarPos;
        // ScoreCurrent receives the per-game change, and ScoreChange receives the per-action
        // change.
        ScoreCurrent = userinfo.ScoreChangePerGame;
        ScoreChange = userinfo.ScoreChangePerAction;
        if (userinfo.AvatarActionType >= 0 && userinfo.AvatarActionType < (int)SanXiaoActionType.Count)
        {
            userActionType = (SanXiaoActionType)userinfo.AvatarActionType;

        }
        // The data list is replaced only when it is present, while ChangeDateList below is rebuilt
        // on every update.
        if (userinfo.DataList != null)
        {
            sanXiaoDataInfo.Clear();
            sanXiaoDataInfo.AddRange(userinfo.DataList);
        }

        if (userinfo.AvatarStatus >= 0 && userinfo.AvatarStatus < (int)AvatarNetStatus.Count)
        {
            userNetStatus = (AvatarNetStatus)userinfo.AvatarStatus;
        }

        scoreCurr = userinfo.ScoreCurr;
        changedateList.Clear();
        changedateList.AddRange(userinfo.ChangeDateList);
        action_info = userinfo.ActionInfo;
        // Reset on each update, so IsUpdateDetailInfo tells whether this notification carried
        // profile details. Nickname, head icon and gender change only in that case.
        isUpdateDetailInfo = false;
        if (userinfo.InfoBase != null)
        {
            isUpdateDetailInfo = true;
            nickname = userinfo.InfoBase.NickName;
            headiconUrl = userinfo.InfoBase.HeadUrl;
            if (userinfo.InfoBase.Gender >= 0 && userinfo.InfoBase.Gender < (int)AvatarGender.GenderCount)
            {
                gender = (AvatarGender)userinfo.InfoBase.Gender;
            }
        }
    }

    private ulong userID;
    private string nickname;
    private string headiconUrl;
    private AvatarGender gender;
    private int posID;
    private int posView;
    private GameAvatarStatus userStatus;
    private SanXiaoActionType userActionType;
    private AvatarNetStatus userNetStatus;
    private int scoreCurr;
    private bool isKanpai;
    private int scoreAddLast;
    private bool isMingPai;
    private List<int> scoreAddHistoryList;
    private string gpsJindu;
    private string gpsWeidu;
    private string gpsDetail;
    private bool isSelfUser;
    private bool isUpdateDetailInfo;
    private long coin;
    private long diamond;
    private List<sanxiao_data_info> sanXiaoDataInfo;
    private sanxiao_action_info action_info;
    private List<sanxiao_data_info> changedateList;

    List<uint> selfCard = new List<uint>();

    public List<sanxiao_data_info> SanXiaoDataInfo { get { return sanXiaoDataInfo; } }



    public sanxiao_action_info Action_info { get { return action_info; } }
    public List<sanxiao_data_info> ChangedateList { get { return changedateList; } }
}

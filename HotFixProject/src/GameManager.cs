/*
 * Builds and sends match-three table requests: leave, ready, away and action. Each method fills a
 * protobuf request, serializes it into a MemoryStream, rewinds the stream and sends it with a
 * command id. Most first open a wait dialog keyed on the matching acknowledgement id, with
 * UserManager.OnNetTimeOut as the timeout callback. TableLeaveRoom sends through
 * UserManager.SendMsgToServer with a CS_CMD_ID value. The other methods send through
 * MainConnection.SendData with the local constants.
 */
using System;
using System.IO;
using UnityEngine;
using Google.Protobuf;
using ProtocolCs;

public class GameManager
{
    /// <summary>
    /// Each acknowledgement id is its request id plus one, and the wait dialogs are keyed on the
    /// acknowledgement id.
    /// </summary>
    private const int CMD_GAME_TABLE_LEAVE_REQ = (int)CS_CMD_ID.DEF_CMD_CS_GAME_TABLE_LEAVE_REQ;
    private const int CMD_GAME_TABLE_LEAVE_ACK = (int)CS_CMD_ID.DEF_CMD_CS_GAME_TABLE_LEAVE_ACK;
    private const int CMD_GAME_TABLE_AWAY_REQ = (int)CS_CMD_ID.DEF_CMD_CS_GAME_TABLE_AWAY_REQ;
    private const int CMD_GAME_TABLE_AWAY_ACK = (int)CS_CMD_ID.DEF_CMD_CS_GAME_TABLE_AWAY_ACK;
    private const int CMD_GAME_TABLE_READY_REQ = (int)CS_CMD_ID.DEF_CMD_CS_GAME_TABLE_READY_REQ;
    private const int CMD_GAME_TABLE_READY_ACK = (int)CS_CMD_ID.DEF_CMD_CS_GAME_TABLE_READY_ACK;
    private const int CMD_GAME_SANXIAO_ACTION_REQ = (int)CS_CMD_ID.DEF_CMD_CS_GAME_SANXIAO_ACTION_REQ;
    private const int CMD_GAME_SANXIAO_ACTION_ACK = (int)CS_CMD_ID.DEF_CMD_CS_GAME_SANXIAO_ACTION_ACK;

    public GameManager()
    {
        Init();
    }

    public void Init()
    {
    }

    /// <summary>
    /// 离开房间请求
    /// </summary>
    public void TableLeaveRoom(ulong tableid, int pos, GameType gametype)
    {
        Dialog.ShowWaiteForDlg(1f, CommonText.ConnectTime, CMD_GAME_TABLE_LEAVE_ACK, (UserManager.GetInstance().OnNetTimeOut));
        game_table_leave_req req = new game_table_leave_req();
        req.Userpos = pos;
        req.GameType = (int)gametype;
        req.Tableid = tableid;
        MemoryStream stream = new MemoryStream();
        req.WriteTo(stream);
        // WriteTo leaves Position at the end of the written bytes, so rewinding to 0 puts it back
        // at the start for sending.
        stream.Position = 0;
        UserManager.GetInstance().SendMsgToServer((CS_CMD_ID.DEF_CMD_CS_GAME_TABLE_LEAVE_REQ), stream);
    }

    /// <summary>
    /// 请求桌子准备
    /// </summary>
    public void TableReadyReq(int tableId, int userPos, int gameType)
    {
        Dialog.ShowWaiteForDlg(1f, CommonText.ConnectTime, CMD_GAME_TABLE_READY_ACK, (UserManager.GetInstance().OnNetTimeOut));
        game_table_ready_req req = new game_table_ready_req();
        req.Userpos = userPos;
        req.GameType = gameType;
        // The table id arrives as an int and is cast to the message's ulong field.
        req.Tableid = ((ulong)tableId);

        MemoryStream stream = new MemoryStream();
        req.WriteTo(stream);
        stream.Position = 0;
        UserManager.GetInstance().MainConnection.SendData(CMD_GAME_TABLE_READY_REQ, stream);
    }
    /// <summary>
    /// 三消 离开
    /// </summary>
    public void SanXiaoTableAwayReq(ulong tableid, int pos, GameSanxiaoType gametype, bool isAway)
    {
        // A wait dialog is shown only when isAway is false; marking oneself away sends without
        // waiting.
        if (!isAway)
        {
            Dialog.ShowWaiteForDlg(1f, CommonText.ConnectTime, CMD_GAME_TABLE_AWAY_ACK, (UserManager.GetInstance().OnNetTimeOut));
        }
        game_table_away_req req = new game_table_away_req();
        req.Tableid = tableid;
        req.Userpos = pos;
        req.GameType = (int)gametype;
        req.IsAway = isAway;
        MemoryStream stream = new MemoryStream();
        req.WriteTo(stream);
        stream.Position = 0;
        UserManager.GetInstance().MainConnection.SendData(CMD_GAME_TABLE_AWAY_REQ, stream);
    }
    /// <summary>
    /// 三消 离开
    /// </summary>
    public void SanXiaoTableLeaveRoom(ulong tableid, int pos, GameSanxiaoType gametype)
    {
        Dialog.ShowWaiteForDlg(1f, CommonText.ConnectTime, CMD_GAME_TABLE_LEAVE_ACK, (UserManager.GetInstance().OnNetTimeOut));
        game_table_leave_req req = new game_table_leave_req();
        req.Userpos = pos;
        req.GameType = (int)gametype;
        req.Tableid = tableid;
        MemoryStream stream = new MemoryStream();
        req.WriteTo(stream);
        stream.Position = 0;
        UserManager.GetInstance().MainConnection.SendData(CMD_GAME_TABLE_LEAVE_REQ, stream);
    }

    public void SanXiaoActionReq(ulong tableid, int pos, GameSanxiaoType gametype, sanxiao_action_info info = null, SanXiaoActionType Type = SanXiaoActionType.None)
    {
        Dialog.ShowWaiteForDlg(1f, CommonText.ConnectTime, CMD_GAME_SANXIAO_ACTION_ACK, (UserManager.GetInstance().OnNetTimeOut));
        game_sanxiao_action_req req = new game_sanxiao_action_req();
        req.Userpos = pos;
        req.GameType = (int)gametype;
        req.Tableid = tableid;
        // info and Type default to null and None, so a caller can send an action type without a
        // payload or a payload with no type.
        req.ActionInfo = info;
        req.ActionType = ((int)Type);
        MemoryStream stream = new MemoryStream();
        req.WriteTo(stream);
        stream.Position = 0;
        UserManager.GetInstance().MainConnection.SendData(CMD_GAME_SANXIAO_ACTION_REQ, stream);
    }
}

/*
 * Stand-in game server: one client connection and its answers to every request the client sends.
 */
using System;
using System.IO;
using System.Net.Sockets;
using System.Threading;
using Google.Protobuf;
using ProtocolCs;

namespace Servers
{
    public class Session
    {
        readonly GameServer server;
        readonly TcpClient client;
        readonly NetworkStream stream;
        Player player;

        public void Close() => client.Close();

        public Session(GameServer server, TcpClient client)
        {
            this.server = server; this.client = client; stream = client.GetStream();
        }

        public void Send(CS_CMD_ID cmd, IMessage body)
        {
            byte[] frame = Frame.Build(cmd, body);
            try { lock (stream) stream.Write(frame, 0, frame.Length); }
            catch (Exception e) when (e is IOException || e is ObjectDisposedException) { }
        }

        public void Run()
        {
            try
            {
                byte[] body;
                while ((body = Frame.Read(stream, out var cmd, out _)) != null)
                {
                    if (cmd != CS_CMD_ID.DEF_CMD_CS_KEEPLIVE_REQ) Console.WriteLine("recv " + cmd);
                    lock (server) Handle(cmd, body);
                }
            }
            catch (Exception e) when (e is IOException || e is InvalidDataException || e is ObjectDisposedException) { }
            finally
            {
                lock (server) if (player != null && player.Session == this) player.Session = null;
                server.Closed(this);
                client.Close();
            }
        }

        void Handle(CS_CMD_ID cmd, byte[] body)
        {
            switch (cmd)
            {
                case CS_CMD_ID.DEF_CMD_CS_KEEPLIVE_REQ:
                    Send(CS_CMD_ID.DEF_CMD_CS_KEEPLIVE_ACK, null);
                    break;
                case CS_CMD_ID.DEF_CMD_CS_CHECK_UPDATE_REQ:
                    CheckUpdate(check_update_req.Parser.ParseFrom(body));
                    break;
                case CS_CMD_ID.DEF_CMD_CS_AVATAR_LOGIN_REQ:
                    Login(login_req.Parser.ParseFrom(body));
                    break;
                case CS_CMD_ID.DEF_CMD_CS_AVATAR_NOTICE_GET_REQ:
                    Send(CS_CMD_ID.DEF_CMD_CS_AVATAR_NOTICE_GET_ACK, null);
                    break;
                case CS_CMD_ID.DEF_CMD_CS_AVATAR_REALNAME_VERIFY_REQ:
                    Verify(avatar_realname_verify_req.Parser.ParseFrom(body));
                    break;
                case CS_CMD_ID.DEF_CMD_CS_GAME_SANXIAO_TABLE_CREATE_REQ:
                    Create(game_sanxiao_create_req.Parser.ParseFrom(body));
                    break;
                case CS_CMD_ID.DEF_CMD_CS_GAME_TABLE_READY_REQ:
                    Ready();
                    break;
                case CS_CMD_ID.DEF_CMD_CS_GAME_SANXIAO_ACTION_REQ:
                    Action(game_sanxiao_action_req.Parser.ParseFrom(body));
                    break;
                case CS_CMD_ID.DEF_CMD_CS_GAME_TABLE_AWAY_REQ:
                    var away = game_table_away_req.Parser.ParseFrom(body);
                    if (player?.Table != null) player.Table.Away = away.IsAway;
                    Console.WriteLine("player " + player?.Id + " away: " + away.IsAway);
                    Send(CS_CMD_ID.DEF_CMD_CS_GAME_TABLE_AWAY_ACK, null);
                    break;
                case CS_CMD_ID.DEF_CMD_CS_GAME_TABLE_LEAVE_REQ:
                    if (player?.Table != null) { player.Table.Timer?.Dispose(); player.Table = null; }
                    Send(CS_CMD_ID.DEF_CMD_CS_GAME_TABLE_LEAVE_ACK, new game_table_leave_ack());
                    break;
            }
        }

        void CheckUpdate(check_update_req req)
        {
            var info = new game_update_info
            {
                ClientVersionCurr = req.ClientVersionCurr,
                ServerVersionCurr = req.ClientVersionCurr,
            };
            foreach (var res in req.ResLocalInfoList)
                if (res.ResVersion < server.Version && File.Exists(Path.Combine(server.UpdateFolder, res.ResName + ".bytes")))
                    info.ResUpdList.Add(new res_update_info { ResName = res.ResName, ResVersion = server.Version, ResUrl = server.UpdateUrl + "/" + res.ResName + ".bytes" });
            Send(CS_CMD_ID.DEF_CMD_CS_CHECK_UPDATE_ACK, new check_update_ack { AppKeyWeixin = "stand-in-app-key", AppSecretWeixin = "stand-in-app-secret", UpdateInfo = info });
        }

        void Login(login_req req)
        {
            Player p = server.Login(req);
            Console.WriteLine("login type " + req.LoginType + " from " + (AvatarPlatForm)req.PlatformCurr + ": " + (p == null ? "refused" : "player " + p.Id));
            if (p == null)
            {
                Send(CS_CMD_ID.DEF_CMD_CS_AVATAR_LOGIN_ACK, new login_ack { RetCode = (int)RetCode.RetErrInternal, IsAutoLogin = req.AutoLogin });
                return;
            }
            if (p.Session != null && p.Session != this) p.Session.Send(CS_CMD_ID.DEF_CMD_CS_SERVER_KICK_NTF, new server_kick_ntf { Reason = (int)KickReason.Multilogin });
            p.Session = this;
            player = p;
            // The profile goes first: the client keeps the auto-login id only when it already holds it.
            Send(CS_CMD_ID.DEF_CMD_CS_AVATAR_INFO_NTF, new avatar_info_ntf
            {
                AvatarId = p.Id,
                InfoBase = new avatar_info_base { AvatarId = p.Id, Gender = p.Gender, NickName = p.NickName, HeadUrl = p.HeadUrl, OpenId = p.OpenId, UniqueId = p.UniqueId, PlatformCurr = req.PlatformCurr, AppIdCurr = req.AppIdCurr },
                InfoMoney = Money(),
            });
            if (p.IdCard != "") SendRealName();
            Send(CS_CMD_ID.DEF_CMD_CS_SERVER_COMMON_INFO_NTF, new server_common_info_ntf
            {
                ShareDownload = server.UpdateUrl + "/download",
                ShareIcon = server.UpdateUrl + "/share_icon.png",
                ShareImage = server.UpdateUrl + "/share_image.png",
            });
            bool inBattle = p.Table != null && p.Table.Stat == (int)GameTableStatus.Start;
            Send(CS_CMD_ID.DEF_CMD_CS_AVATAR_LOGIN_ACK, new login_ack { AvatarId = p.Id, IsAutoLogin = req.AutoLogin, IsInBattle = inBattle });
            if (inBattle) SendGame(0, false, 0);
        }

        avatar_info_money Money() => new avatar_info_money { Diamond = player.Diamond, Gold = player.Gold };

        void SendRealName() =>
            Send(CS_CMD_ID.DEF_CMD_CS_AVATAR_REALNAME_INFO_NTF, new avatar_realname_info_ntf { AvatarId = player.Id, RealnameInfo = new avatar_info_realname { IdCard = player.IdCard, Age = player.Age } });

        void Verify(avatar_realname_verify_req req)
        {
            int age = RealName.Age(req.RealnameInfo?.IdCard, DateTime.Today);
            if (player == null || age < 0)
            {
                Send(CS_CMD_ID.DEF_CMD_CS_AVATAR_REALNAME_VERIFY_ACK, new avatar_realname_verify_ack { RetCode = (int)RetCode.RetRealnameInvalidIdcard });
                return;
            }
            player.IdCard = req.RealnameInfo.IdCard;
            player.Age = age;
            SendRealName();
            Send(CS_CMD_ID.DEF_CMD_CS_AVATAR_REALNAME_VERIFY_ACK, new avatar_realname_verify_ack());
        }

        void Create(game_sanxiao_create_req req)
        {
            int type = req.GameMode?.GameSanxiaoType ?? 0;
            int ret = player == null ? (int)RetCode.RetErrInternal : player.IdCard == "" ? (int)RetCode.RetRealnameInvalidIdcard : player.Age < 18 ? (int)RetCode.RetRealnameTimeLimit : (int)RetCode.RetOk;
            Send(CS_CMD_ID.DEF_CMD_CS_GAME_SANXIAO_TABLE_CREATE_ACK, new game_sanxiao_create_ack { RetCode = ret, GameSanxiaoType = type });
            if (ret != 0) return;
            player.Table?.Timer?.Dispose();
            player.Table = server.NewTable();
            SendGame(-1, false, 0);
        }

        void Ready()
        {
            Table t = player?.Table;
            Send(CS_CMD_ID.DEF_CMD_CS_GAME_TABLE_READY_ACK, null);
            if (t == null || t.Stat != (int)GameTableStatus.Waitstart) return;
            t.Stat = (int)GameTableStatus.Start;
            t.EndAt = DateTime.UtcNow.AddSeconds(server.GameSeconds);
            Player p = player;
            t.Timer = new Timer(_ => { lock (server) End(p, t); }, null, server.GameSeconds * 1000, Timeout.Infinite);
            SendGame(-1, true, 0);
        }

        void Action(game_sanxiao_action_req req)
        {
            Table t = player?.Table;
            if (t == null || t.Stat != (int)GameTableStatus.Start)
            {
                Send(CS_CMD_ID.DEF_CMD_CS_GAME_SANXIAO_ACTION_ACK, new game_sanxiao_action_ack { RetCode = (int)RetCode.RetErrInternal });
                return;
            }
            if (req.ActionType == (int)SanXiaoActionType.Refresh)
            {
                if (player.Diamond < 10)
                {
                    Send(CS_CMD_ID.DEF_CMD_CS_GAME_SANXIAO_ACTION_ACK, new game_sanxiao_action_ack { RetCode = (int)RetCode.RetAvatarMoneyLimit });
                    return;
                }
                player.Diamond -= 10;
                t.Board.Fill();
                t.LastChange = 0;
                Send(CS_CMD_ID.DEF_CMD_CS_GAME_SANXIAO_ACTION_ACK, new game_sanxiao_action_ack { ActionInfo = req.ActionInfo });
                Send(CS_CMD_ID.DEF_CMD_CS_AVATAR_INFO_NTF, new avatar_info_ntf { AvatarId = player.Id, InfoMoney = Money() });
                SendUser(SanXiaoActionType.Refresh, null);
                return;
            }
            var info = req.ActionInfo ?? new sanxiao_action_info();
            t.LastChange = 10 * t.Board.Apply(info.DateClick, info.DateTarget, info.DateList);
            t.Score += t.LastChange;
            Send(CS_CMD_ID.DEF_CMD_CS_GAME_SANXIAO_ACTION_ACK, new game_sanxiao_action_ack { ActionInfo = info });
            SendUser(SanXiaoActionType.Exchange, info);
        }

        void End(Player p, Table t)
        {
            if (p.Table != t || t.Stat != (int)GameTableStatus.Start) return;
            t.Stat = (int)GameTableStatus.End;
            p.TotalScore += t.Score;
            Session s = p.Session;
            if (s == null || s.player != p) return;
            // The ended table goes first, so that no table state follows the result that the player leaves.
            s.SendGame(-1, false, 0);
            s.Send(CS_CMD_ID.DEF_CMD_CS_GAME_SANXIAO_GAME_RESULT_NTF, new sanxiao_game_result_ntf
            {
                Tableid = t.Id, GameEndType = (int)GameEndType.Normal,
                ScoreList = { new sanxiao_score_result_info { AvatarPos = 0, AvatarId = p.Id, ScorePergame = t.Score } },
            });
            s.Send(CS_CMD_ID.DEF_CMD_CS_GAME_SANXIAO_GAME_RESULT_TOTAL_NTF, new sanxiao_game_result_total_ntf
            {
                Tableid = t.Id,
                TotalList = { new sanxiao_result_total_info { AvatarPos = 0, AvatarId = p.Id, Score = p.TotalScore } },
            });
        }

        sanxiao_avatar_info User(SanXiaoActionType action, sanxiao_action_info info)
        {
            Table t = player.Table;
            var user = new sanxiao_avatar_info
            {
                AvatarId = player.Id, AvatarPos = 0, AvatarActionType = (int)action, ActionInfo = info,
                ScoreCurr = t.Score, ScoreChangePerGame = t.Score, ScoreChangePerAction = t.LastChange,
                InfoBase = new avatar_info_base { AvatarId = player.Id, NickName = player.NickName, HeadUrl = player.HeadUrl, Gender = player.Gender },
            };
            user.DataList.AddRange(t.Board.ToList());
            return user;
        }

        void SendUser(SanXiaoActionType action, sanxiao_action_info info) =>
            Send(CS_CMD_ID.DEF_CMD_CS_GAME_SANXIAO_GAMEINFO_NTF, new sanxiao_gameinfo_ntf { PosLeave = -1, AvatarList = { User(action, info) } });

        /// <summary>The whole table: state, timer and the player's board; reEnter 0 brings a
        /// returning player back to the running game.</summary>
        void SendGame(int reEnter, bool initStart, int posCurrent)
        {
            Table t = player.Table;
            long remain = t.Stat == (int)GameTableStatus.Start ? Math.Max(0, (long)(t.EndAt - DateTime.UtcNow).TotalSeconds) : t.Stat == (int)GameTableStatus.Waitstart ? server.GameSeconds : 0;
            Send(CS_CMD_ID.DEF_CMD_CS_GAME_SANXIAO_GAMEINFO_NTF, new sanxiao_gameinfo_ntf
            {
                PosLeave = -1,
                BaseInfo = new sanxiao_game_base_info
                {
                    Tableid = t.Id, TableStat = t.Stat, GameUserCount = 1, GameUserMaxCount = 1, PosCurrent = posCurrent,
                    PosReEnter = reEnter, IsGameInitStart = initStart,
                    TimerInfo = new game_timer_info { TimerRemainTime = remain, TimerTotalIntervalTime = server.GameSeconds },
                },
                AvatarList = { User(SanXiaoActionType.None, null) },
            });
        }
    }
}

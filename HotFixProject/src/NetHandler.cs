/*
 * Reacts to connection events and decodes incoming packets for the game client. When a connection
 * opens, OnStatus requests an update check or an automatic relogin. When it drops, OnStatus shows
 * a popup and reconnects unless the server kicked the user. OnRecv reads the 16-byte header,
 * inflates the body with zlib when the flags are 1, and picks the protobuf parser by command ID,
 * passing results to UserManager and Dialog. The ServerKick and CanAutoLogin flags on UserManager,
 * set by the kick and login handlers, decide whether the next disconnect or connect retries.
 */
using System;
using System.IO;
using zlib;
using ProtocolCs;


public class NetHandler : INetCallback
{
	public void OnStatus(NetConnector connection, NetConnectionStatus state)
	{

		// CONNECTING is ignored; only CONNECTED and DISCONNECTED lead to actions.
		if (state != NetConnectionStatus.NET_CONNECTION_STATUS_DISCONNECTED)
		{
			if (state == NetConnectionStatus.NET_CONNECTION_STATUS_CONNECTED)
			{
				Dialog.CancelWaiteForDlg(0);
				DebugLog.Log("连接服务器成功！");
				// The update check comes first. Relogin happens only on later connects, after the
				// check has been done, and only while CanAutoLogin is true.
				if (!UserManager.GetInstance().HasCheckUpdate)
				{
					UserManager.GetInstance().UserCheckUpdateReq();
				}
				else if (UserManager.GetInstance().CanAutoLogin)
				{
					UserManager.GetInstance().AutoReLogin();
				}
			}
		}
		else
		{
			DebugLog.Log("断开服务器！");
            Dialog.ShowPopup("断开服务器！");
            // ServerKick, set by a kick notice or a failed login, suppresses the automatic
            // reconnect. The popup is shown either way.
            if (!UserManager.GetInstance().ServerKick)
			{
				Dialog.CancelWaiteForDlg(0);
				UserManager.GetInstance().ReConnectServer();
			}
		}
	}

	/// <summary>
	/// Copies input to output in 131072-byte chunks until Read returns 0. Any decompression comes
	/// from the output stream that is passed in.
	/// </summary>
	public static void CopyUnzipStream(Stream input, Stream output)
	{
		byte[] buffer = new byte[131072];
		int count;
		while ((count = input.Read(buffer, 0, buffer.Length)) > 0)
		{
			output.Write(buffer, 0, count);
		}
		output.Flush();
	}

	public void OnRecv(NetConnector connection, byte[] buffer)
	{
		PkgHeadCS pkgHeadCS = new PkgHeadCS();
		int pkgHeadLength = pkgHeadCS.GetPkgHeadLength();
		MemoryStream st = new MemoryStream(buffer, 0, pkgHeadLength);
		// No ToHostOrder follows, because SplitPackets already rewrote the header in host order.
		NetConnector.BytesToStruct(ref pkgHeadCS, st);
		CS_CMD_ID cmdId = (CS_CMD_ID)pkgHeadCS.m_iCmd;
		// Keepalive acknowledgements are left out of the log.
		if (cmdId != CS_CMD_ID.DEF_CMD_CS_KEEPLIVE_ACK)
		{
			DebugLog.Log("recv cmd: " + cmdId);
		}
		MemoryStream memoryStream = new MemoryStream();
		ZOutputStream zoutputStream = null;
		MemoryStream input = new MemoryStream(buffer, pkgHeadLength, buffer.Length - pkgHeadLength);
		// Flags 0 means the raw body is used in place and flags 1 means a zlib body. Any other
		// value leaves memoryStream empty, so the parsers get no input.
		if (pkgHeadCS.m_uFlags == 0u)
		{
			memoryStream = input;
		}
		else if (pkgHeadCS.m_uFlags == 1u)
		{
			try
			{
				// A ZOutputStream built on a single stream inflates what is written to it into
				// memoryStream.
				zoutputStream = new ZOutputStream(memoryStream);
				NetHandler.CopyUnzipStream(input, zoutputStream);
			}
			catch (Exception ex)
			{
				DebugLog.Log("zlib 抛出异常 " + ex);
			}
			finally
			{
				// Writing leaves the position at the end, so it is rewound before parsing. This
				// also runs after a zlib error, which leaves whatever was inflated so far.
				memoryStream.Seek(0L, SeekOrigin.Begin);
			}
		}
		// Commands without a case are dropped. For request acknowledgements, CancelWaiteForDlg
		// gets the command ID, where OnStatus passes 0.
		switch (cmdId)
		{
		case CS_CMD_ID.DEF_CMD_CS_SERVER_KICK_NTF:
		{
			if (ProtocolCs.server_kick_ntf.Parser.ParseFrom(memoryStream).Reason == (int)KickReason.Multilogin)
			{
                    Dialog.ShowPopup("用户在其他地方登录！");
            }
			// Setting ServerKick before the disconnect arrives stops OnStatus from reconnecting.
			// The OK button runs OnServerKick.
			UserManager.GetInstance().ServerKick = true;
			UserManager.GetInstance().CanAutoLogin = false;
			Dialog.ShowMessage("您被踢下线，请重新登陆！", null, new Action(this.OnServerKick), Dialog.DialogButton.OK, null,
                    Dialog.DialogEffect.None);
			return;
		}
		case CS_CMD_ID.DEF_CMD_CS_CHECK_UPDATE_ACK:
		{
			Dialog.CancelWaiteForDlg((int)cmdId);
			ProtocolCs.check_update_ack check_update_ack = ProtocolCs.check_update_ack.Parser.ParseFrom(memoryStream);
			UserManager.GetInstance().OnCheckUpdate(check_update_ack);
			return;
		}
		case CS_CMD_ID.DEF_CMD_CS_AVATAR_LOGIN_ACK:
		{
			Dialog.CancelWaiteForDlg((int)cmdId);
			ProtocolCs.login_ack login_ack = ProtocolCs.login_ack.Parser.ParseFrom(memoryStream);
			// A failed login also blocks reconnect and autologin and returns to the init scene.
			// The popup is skipped for automatic relogins.
			if (login_ack.RetCode != 0)
			{
				UserManager.GetInstance().ServerKick = true;
				UserManager.GetInstance().CanAutoLogin = false;
				if (!login_ack.IsAutoLogin)
				{
					Dialog.ShowPopup(string.Format("登陆失败 [{0}]", login_ack.RetCode));
				}
				SceneInit.LoadScene(SceneInit.SceneType.SCENE_TYPE_INIT);
				return;
			}
			Dialog.ShowPopup(string.Format("登陆成功，用户ID [{0}]", login_ack.AvatarId));
			UserManager.GetInstance().ServerKick = false;
			UserManager.GetInstance().CanAutoLogin = true;
			// Relogin details are saved only once User_self has a non-zero ID.
			if (UserManager.GetInstance().User_self.UserID != 0UL)
			{
				UserManager.GetInstance().AutoReloginUid = UserManager.GetInstance().User_self.UserID;
				UserManager.GetInstance().AutoReloginUniqueId = UserManager.GetInstance().User_self.UniqueId;
				UserManager.GetInstance().AutoReloginPhoneNum = UserManager.GetInstance().User_self.PhoneNum;
			}
			// A player who is still in battle stays on the current scene instead of going to the
			// lobby.
			if (!login_ack.IsInBattle)
			{
				SceneInit.LoadScene(SceneInit.SceneType.SCENE_TYPE_LOBBY);
				return;
			}
			return;
		}
		case CS_CMD_ID.DEF_CMD_CS_AVATAR_INFO_NTF:
		{
			ProtocolCs.avatar_info_ntf avatar_info_ntf = ProtocolCs.avatar_info_ntf.Parser.ParseFrom(memoryStream);
			// Notifications for another avatar are ignored, except while the user's own ID is
			// still 0. For example, with own ID 0 and AvatarId 42, User_self is updated.
			if (avatar_info_ntf.AvatarId != UserManager.GetInstance().User_self.UserID && UserManager.GetInstance().User_self.UserID != 0UL)
			{
				return;
			}
			UserManager.GetInstance().User_self.UpdateUserInfo(avatar_info_ntf);
			return;
		}
		case CS_CMD_ID.DEF_CMD_CS_SERVER_COMMON_INFO_NTF:
		{
			ProtocolCs.server_common_info_ntf server_common_info_ntf = ProtocolCs.server_common_info_ntf.Parser.ParseFrom(memoryStream);
			UserManager.GetInstance().OnServerInfoNtf(server_common_info_ntf);
			return;
		}
		case CS_CMD_ID.DEF_CMD_CS_GAME_SANXIAO_TABLE_CREATE_ACK:
		{
			Dialog.CancelWaiteForDlg((int)cmdId);
			ProtocolCs.game_sanxiao_create_ack game_sanxiao_create_ack = ProtocolCs.game_sanxiao_create_ack.Parser.ParseFrom(memoryStream);
			if (game_sanxiao_create_ack.RetCode != 0)
			{
				UnityEngine.Debug.Log("创建房间失败：" + game_sanxiao_create_ack.RetCode);
				// Only the two real-name codes show a dialog, and the time-limit dialog quits the
				// application on OK. Other failures are only logged.
				if (game_sanxiao_create_ack.RetCode == (int)RetCode.RetRealnameTimeLimit)
				{
					Dialog.ShowMessage("未成年人防沉迷限制，请下线游戏。", null, UnityEngine.Application.Quit, Dialog.DialogButton.OK, null,
                        Dialog.DialogEffect.None);
				}
				else if (game_sanxiao_create_ack.RetCode == (int)RetCode.RetRealnameInvalidIdcard)
				{
					Dialog.ShowMessage("未实名认证，无法开始游戏。");
				}
				return;
			}
			if (UserManager.GetInstance().OnSanXiaoTableCreate != null)
			{
				UserManager.GetInstance().OnSanXiaoTableCreate.Invoke(game_sanxiao_create_ack.GameSanxiaoType);
			}
			return;
		}
		case CS_CMD_ID.DEF_CMD_CS_GAME_SANXIAO_ACTION_ACK:
		{
			Dialog.CancelWaiteForDlg((int)cmdId);
			ProtocolCs.game_sanxiao_action_ack game_sanxiao_action_ack = ProtocolCs.game_sanxiao_action_ack.Parser.ParseFrom(memoryStream);
			// Only the money-limit code shows a popup; other results are ignored.
			if (game_sanxiao_action_ack.RetCode != 0 && game_sanxiao_action_ack.RetCode == (int)RetCode.RetAvatarMoneyLimit)
			{
                Dialog.ShowPopup("钻石不足");
            }
			return;
		}
		case CS_CMD_ID.DEF_CMD_CS_GAME_SANXIAO_GAMEINFO_NTF:
		{
			ProtocolCs.sanxiao_gameinfo_ntf sanxiao_gameinfo_ntf = ProtocolCs.sanxiao_gameinfo_ntf.Parser.ParseFrom(memoryStream);
			UserManager.GetInstance().GameTable.UpdateGameTableInfo(sanxiao_gameinfo_ntf);
			return;
		}
		case CS_CMD_ID.DEF_CMD_CS_GAME_TABLE_READY_ACK:
		case CS_CMD_ID.DEF_CMD_CS_GAME_TABLE_AWAY_ACK:
		{
			// Ready and away acknowledgements only close the waiting dialog; their bodies are not
			// parsed.
			Dialog.CancelWaiteForDlg((int)cmdId);
			return;
		}
		case CS_CMD_ID.DEF_CMD_CS_GAME_TABLE_LEAVE_ACK:
		{
			Dialog.CancelWaiteForDlg((int)cmdId);
			// The body is parsed, but its fields are not used.
			ProtocolCs.game_table_leave_ack.Parser.ParseFrom(memoryStream);
			if (UserManager.GetInstance().OnSanXiaoTableLeave != null)
			{
				UserManager.GetInstance().OnSanXiaoTableLeave.Invoke();
			}
			return;
		}
		case CS_CMD_ID.DEF_CMD_CS_GAME_SANXIAO_GAME_RESULT_NTF:
		{
			ProtocolCs.sanxiao_game_result_ntf sanxiao_game_result_ntf = ProtocolCs.sanxiao_game_result_ntf.Parser.ParseFrom(memoryStream);
			UserManager.GetInstance().GameTable.UpdateGameResultInfo(sanxiao_game_result_ntf);
			return;
		}
		case CS_CMD_ID.DEF_CMD_CS_AVATAR_REALNAME_INFO_NTF:
		{
			ProtocolCs.avatar_realname_info_ntf avatar_realname_info_ntf = ProtocolCs.avatar_realname_info_ntf.Parser.ParseFrom(memoryStream);
			UserManager.GetInstance().UpdateUserSelfCardId(avatar_realname_info_ntf);
			return;
		}
		case CS_CMD_ID.DEF_CMD_CS_AVATAR_REALNAME_VERIFY_ACK:
		{
			Dialog.CancelWaiteForDlg((int)cmdId);
			// The verify body is not parsed; only the registered action runs.
			if (UserManager.GetInstance().ShiMinAction != null)
			{
				UserManager.GetInstance().ShiMinAction.Invoke();
			}
			return;
		}
		case CS_CMD_ID.DEF_CMD_CS_AVATAR_NOTICE_GET_ACK:
		{
			Dialog.CancelWaiteForDlg((int)cmdId);
			if (UserManager.GetInstance().OnNoticAck != null)
			{
				UserManager.GetInstance().OnNoticAck.Invoke();
			}
			return;
		}
		}
	}

	/// <summary>
	/// Runs from the kick dialog's OK button and returns to the init scene.
	/// </summary>
	public void OnServerKick()
	{
		SceneInit.LoadScene(SceneInit.SceneType.SCENE_TYPE_INIT);
	}
}

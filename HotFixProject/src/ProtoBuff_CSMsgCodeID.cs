/// <summary>
///cs消息ID及结构
/// </summary>
public enum CS_CMD_ID {
  /// <summary>
  ///心跳 kCMD_keeplive_t
  /// </summary>
  DEF_CMD_CS_KEEPLIVE_REQ = 1,
  /// <summary>
  /// Each ACK in this enum is its request's value plus one, e.g. CHECK_UPDATE 16 and 17, so a
  /// reply's id minus one gives the request it answers.
  /// </summary>
  DEF_CMD_CS_KEEPLIVE_ACK = 2,
  /// <summary>
  ///自己通知自己建立websocket链接
  /// </summary>
  DEF_CMD_CS_WEB_SOCKET_CONNECT_REQ = 3,
  /// <summary>
  /// Neither this nor the connect request at 3 has a matching ACK member.
  /// </summary>
  DEF_CMD_CS_WEB_SOCKET_CLOSE_REQ = 4,
  /// <summary>
  ///检测更新 
  /// </summary>
  DEF_CMD_CS_CHECK_UPDATE_REQ = 16,
  DEF_CMD_CS_CHECK_UPDATE_ACK = 17,
  /// <summary>
  ///用户登陆请求 avatar_login_req
  /// </summary>
  DEF_CMD_CS_AVATAR_LOGIN_REQ = 32,
  DEF_CMD_CS_AVATAR_LOGIN_ACK = 33,
  /// <summary>
  ///补发消息请求 avatar_notice_get_req
  /// </summary>
  DEF_CMD_CS_AVATAR_NOTICE_GET_REQ = 34,
  DEF_CMD_CS_AVATAR_NOTICE_GET_ACK = 35,
  /// <summary>
  ///离开桌子 game_table_leave_req
  /// </summary>
  DEF_CMD_CS_GAME_TABLE_LEAVE_REQ = 258,
  DEF_CMD_CS_GAME_TABLE_LEAVE_ACK = 259,
  /// <summary>
  ///离开游戏中的对局 game_table_away_req
  /// </summary>
  DEF_CMD_CS_GAME_TABLE_AWAY_REQ = 260,
  DEF_CMD_CS_GAME_TABLE_AWAY_ACK = 261,
  /// <summary>
  ///准备 game_table_ready_req     
  /// </summary>
  DEF_CMD_CS_GAME_TABLE_READY_REQ = 262,
  DEF_CMD_CS_GAME_TABLE_READY_ACK = 263,
  /// <summary>
  ///消消游戏 table create 创建桌子 game_sanxiao_table_create_req
  /// </summary>
  DEF_CMD_CS_GAME_SANXIAO_TABLE_CREATE_REQ = 1328,
  DEF_CMD_CS_GAME_SANXIAO_TABLE_CREATE_ACK = 1329,
  /// <summary>
  ///消消游戏 sanxiao_action 请求 game_sanxiao_action_req
  /// </summary>
  DEF_CMD_CS_GAME_SANXIAO_ACTION_REQ = 1330,
  DEF_CMD_CS_GAME_SANXIAO_ACTION_ACK = 1331,
  /// <summary>
  ///实名认证请求 avatar_realname_verify_req
  /// </summary>
  DEF_CMD_CS_AVATAR_REALNAME_VERIFY_REQ = 2640,
  DEF_CMD_CS_AVATAR_REALNAME_VERIFY_ACK = 2641,
  /// <summary>
  ///服务器通知被踢掉线 server_kick_ntf
  /// </summary>
  DEF_CMD_CS_SERVER_KICK_NTF = 4096,
  /// <summary>
  ///服务器公共信息 server_common_info_ntf
  /// </summary>
  DEF_CMD_CS_SERVER_COMMON_INFO_NTF = 4097,
  /// <summary>
  ///用户信息通知 avatar_info_ntf
  /// </summary>
  DEF_CMD_CS_AVATAR_INFO_NTF = 4128,
  /// <summary>
  ///滚动纸条公告 roll_notice_ntf
  /// </summary>
  DEF_CMD_CS_ROLL_NOTICE_NTF = 4129,
  /// <summary>
  ///通知 notice_ntf
  /// </summary>
  DEF_CMD_CS_NOTICE_NTF = 4130,
  /// <summary>
  ///用户实名信息通知 avatar_realname_info_ntf
  /// </summary>
  DEF_CMD_CS_AVATAR_REALNAME_INFO_NTF = 4160,
  /// <summary>
  ///消消游戏 消消游戏信息通知 sanxiao_gameinfo_ntf
  /// </summary>
  DEF_CMD_CS_GAME_SANXIAO_GAMEINFO_NTF = 5376,
  /// <summary>
  ///消消游戏 消消游戏结果通知 full   sanxiao_game_result_ntf
  /// </summary>
  DEF_CMD_CS_GAME_SANXIAO_GAME_RESULT_NTF = 5377,
  /// <summary>
  ///消消游戏 消消游戏结果结算通知 total sanxiao_game_result_total_ntf
  /// </summary>
  DEF_CMD_CS_GAME_SANXIAO_GAME_RESULT_TOTAL_NTF = 5378,
  /// <summary>
  /// 特殊协议
  /// </summary>
  DEF_CMD_CS_CLOSE = 65280,
  /// <summary>
  /// Close, error and count sit at 0xFF00 and the two values just above it, past every game command
  /// id.
  /// </summary>
  DEF_CMD_CS_ERROR = 65281,
  /// <summary>
  /// COUNT is one more than the highest id, ERROR at 65281, so every other member is below it.
  /// </summary>
  DEF_CMD_CS_COUNT = 65282,
}

/// <summary>
///方向
/// </summary>
public enum DIR {
  /// <summary>
  /// 左
  /// </summary>
  LEFT = 0,
  /// <summary>
  /// 右
  /// </summary>
  RIGHT = 1,
  /// <summary>
  /// 上
  /// </summary>
  UP = 2,
  /// <summary>
  /// 下
  /// </summary>
  DOWN = 3,
}

/// <summary>
/// No member is 0, so default(GeZiType) is an unnamed value; the named values run 1 to 9, the same
/// numbers as SanXiaoDateType._1 to _9.
/// </summary>
internal enum GeZiType {
  ONE = 1,
  TWO = 2,
  THREE = 3,
  FOUR = 4,
  FIVE = 5,
  SEX = 6,
  SEVEN = 7,
  EIGHT = 8,
  NINE = 9
}

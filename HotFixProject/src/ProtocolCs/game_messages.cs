/*
 * Protocol messages that the client sends or reads and that the other files lack, written as the
 * messages beside them are: default values are left off the wire, nested messages and lists are
 * length-delimited and merged into on reading.
 */
using pb = global::Google.Protobuf;
using pbc = global::Google.Protobuf.Collections;
namespace ProtocolCs {

  /// <summary>
  /// Notice of one avatar's profile and money; either section may be absent.
  /// </summary>
  public sealed class avatar_info_ntf : pb::IMessage {
    /// <summary>
    /// One parser is shared by every caller. Its factory creates a fresh avatar_info_ntf for each
    /// message it parses, and MergeFrom then fills that instance.
    /// </summary>
    private static readonly pb::MessageParser<avatar_info_ntf> _parser = new pb::MessageParser<avatar_info_ntf>(() => new avatar_info_ntf());
    public static pb::MessageParser<avatar_info_ntf> Parser { get { return _parser; } }

    public const int AvatarIdFieldNumber = 1;
    private ulong avatarId_;
    public ulong AvatarId {
      get { return avatarId_; }
      set { avatarId_ = value; }
    }

    public const int InfoBaseFieldNumber = 2;
    /// <summary>
    /// Null means the section was absent on the wire. WriteTo and CalculateSize skip it, and
    /// MergeFrom creates it the first time tag 18 arrives.
    /// </summary>
    private global::ProtocolCs.avatar_info_base infoBase_;
    public global::ProtocolCs.avatar_info_base InfoBase {
      get { return infoBase_; }
      set { infoBase_ = value; }
    }

    public const int InfoMoneyFieldNumber = 3;
    private global::ProtocolCs.avatar_info_money infoMoney_;
    public global::ProtocolCs.avatar_info_money InfoMoney {
      get { return infoMoney_; }
      set { infoMoney_ = value; }
    }

    /// <summary>
    /// Writes fields in number order, each as a tag and then a value. A tag is the field number
    /// times 8 plus the wire type: 8 is field 1 as a varint, and 18 and 26 are fields 2 and 3 as
    /// length-delimited messages. A zero AvatarId is left off and reads back as 0.
    /// </summary>
    public void WriteTo(pb::CodedOutputStream output) {
      if (AvatarId != 0) {
        output.WriteRawTag(8);
        output.WriteUInt64(AvatarId);
      }
      if (infoBase_ != null) {
        output.WriteRawTag(18);
        // WriteMessage puts the nested message's size, as a varint, before its bytes; the reader
        // uses that prefix to know where the nested message stops.
        output.WriteMessage(InfoBase);
      }
      if (infoMoney_ != null) {
        output.WriteRawTag(26);
        output.WriteMessage(InfoMoney);
      }
    }

    /// <summary>
    /// The result must count exactly the bytes WriteTo emits, because a parent's length prefix is
    /// built from it. Each present field costs one tag byte plus its value. For example, AvatarId
    /// 300 is a two-byte varint, giving 3 bytes. An empty nested message still costs 1 + 1, for its
    /// tag and its zero length.
    /// </summary>
    public int CalculateSize() {
      int size = 0;
      if (AvatarId != 0) {
        size += 1 + pb::CodedOutputStream.ComputeUInt64Size(AvatarId);
      }
      if (infoBase_ != null) {
        size += 1 + pb::CodedOutputStream.ComputeMessageSize(InfoBase);
      }
      if (infoMoney_ != null) {
        size += 1 + pb::CodedOutputStream.ComputeMessageSize(InfoMoney);
      }
      return size;
    }

    /// <summary>
    /// Reads tags until ReadTag returns 0 at the end of the input or of the enclosing message's
    /// length. Tags with no case are skipped, so fields this class does not know are passed over.
    /// If a scalar field appears twice, the last value wins.
    /// </summary>
    public void MergeFrom(pb::CodedInputStream input) {
      uint tag;
      while ((tag = input.ReadTag()) != 0) {
        switch(tag) {
          default:
            input.SkipLastField();
            break;
          case 8: {
            AvatarId = input.ReadUInt64();
            break;
          }
          case 18: {
            // An existing nested message is merged into rather than replaced, so two occurrences
            // of field 2 combine their fields.
            if (infoBase_ == null) {
              infoBase_ = new global::ProtocolCs.avatar_info_base();
            }
            input.ReadMessage(infoBase_);
            break;
          }
          case 26: {
            if (infoMoney_ == null) {
              infoMoney_ = new global::ProtocolCs.avatar_info_money();
            }
            input.ReadMessage(infoMoney_);
            break;
          }
        }
      }
    }

  }

  /// <summary>
  /// Match-three mode carried by the create request and the table info.
  /// </summary>
  public sealed class game_mode_sanxiao : pb::IMessage {
    private static readonly pb::MessageParser<game_mode_sanxiao> _parser = new pb::MessageParser<game_mode_sanxiao>(() => new game_mode_sanxiao());
    public static pb::MessageParser<game_mode_sanxiao> Parser { get { return _parser; } }

    public const int GameSanxiaoTypeFieldNumber = 1;
    private int gameSanxiaoType_;
    public int GameSanxiaoType {
      get { return gameSanxiaoType_; }
      set { gameSanxiaoType_ = value; }
    }

    /// <summary>
    /// The message has only field 1. A GameSanxiaoType of 0 writes nothing, so the message can be
    /// zero bytes long, and it reads back as 0.
    /// </summary>
    public void WriteTo(pb::CodedOutputStream output) {
      if (GameSanxiaoType != 0) {
        output.WriteRawTag(8);
        output.WriteInt32(GameSanxiaoType);
      }
    }

    public int CalculateSize() {
      int size = 0;
      if (GameSanxiaoType != 0) {
        // ComputeInt32Size gives 1 to 5 bytes for non-negative values but 10 for a negative one,
        // because negatives are sign-extended to 64 bits. For example, -1 costs 1 + 10 = 11.
        size += 1 + pb::CodedOutputStream.ComputeInt32Size(GameSanxiaoType);
      }
      return size;
    }

    public void MergeFrom(pb::CodedInputStream input) {
      uint tag;
      while ((tag = input.ReadTag()) != 0) {
        switch(tag) {
          default:
            input.SkipLastField();
            break;
          case 8: {
            // A repeated tag 8 overwrites the earlier value; scalar fields are not merged.
            GameSanxiaoType = input.ReadInt32();
            break;
          }
        }
      }
    }

  }

  /// <summary>
  /// Marks the player away from, or back at, the table.
  /// </summary>
  public sealed class game_table_away_req : pb::IMessage {
    private static readonly pb::MessageParser<game_table_away_req> _parser = new pb::MessageParser<game_table_away_req>(() => new game_table_away_req());
    public static pb::MessageParser<game_table_away_req> Parser { get { return _parser; } }

    public const int TableidFieldNumber = 1;
    private ulong tableid_;
    public ulong Tableid {
      get { return tableid_; }
      set { tableid_ = value; }
    }

    public const int UserposFieldNumber = 2;
    private int userpos_;
    public int Userpos {
      get { return userpos_; }
      set { userpos_ = value; }
    }

    public const int GameTypeFieldNumber = 3;
    private int gameType_;
    public int GameType {
      get { return gameType_; }
      set { gameType_ = value; }
    }

    /// <summary>
    /// Tag 32 is field 4 as a varint. Because false is the default and is never written, only
    /// IsAway = true reaches the wire.
    /// </summary>
    public const int IsAwayFieldNumber = 4;
    private bool isAway_;
    public bool IsAway {
      get { return isAway_; }
      set { isAway_ = value; }
    }

    /// <summary>
    /// The field order and tags match MergeFrom's cases: 8, 16, 24 and 32 are fields 1 to 4, all
    /// varints.
    /// </summary>
    public void WriteTo(pb::CodedOutputStream output) {
      if (Tableid != 0) {
        output.WriteRawTag(8);
        output.WriteUInt64(Tableid);
      }
      if (Userpos != 0) {
        output.WriteRawTag(16);
        output.WriteInt32(Userpos);
      }
      if (GameType != 0) {
        output.WriteRawTag(24);
        output.WriteInt32(GameType);
      }
      if (IsAway != false) {
        output.WriteRawTag(32);
        output.WriteBool(IsAway);
      }
    }

    public int CalculateSize() {
      int size = 0;
      if (Tableid != 0) {
        size += 1 + pb::CodedOutputStream.ComputeUInt64Size(Tableid);
      }
      if (Userpos != 0) {
        size += 1 + pb::CodedOutputStream.ComputeInt32Size(Userpos);
      }
      if (GameType != 0) {
        size += 1 + pb::CodedOutputStream.ComputeInt32Size(GameType);
      }
      if (IsAway != false) {
        // A bool is always a one-byte varint, so its size is fixed: one tag byte plus one value
        // byte.
        size += 1 + 1;
      }
      return size;
    }

    /// <summary>
    /// A message with every field at its default is empty on the wire. It parses to an object with
    /// all defaults, which cannot be told apart from one that set those values explicitly.
    /// </summary>
    public void MergeFrom(pb::CodedInputStream input) {
      uint tag;
      while ((tag = input.ReadTag()) != 0) {
        switch(tag) {
          default:
            input.SkipLastField();
            break;
          case 8: {
            Tableid = input.ReadUInt64();
            break;
          }
          case 16: {
            Userpos = input.ReadInt32();
            break;
          }
          case 24: {
            GameType = input.ReadInt32();
            break;
          }
          case 32: {
            IsAway = input.ReadBool();
            break;
          }
        }
      }
    }

  }

  /// <summary>
  /// Asks to leave the table.
  /// </summary>
  public sealed class game_table_leave_req : pb::IMessage {
    /// <summary>
    /// This message has the same three fields and tags as game_table_ready_req and as the first
    /// three fields of game_table_away_req. Nothing in the bytes of these messages tells them
    /// apart.
    /// </summary>
    private static readonly pb::MessageParser<game_table_leave_req> _parser = new pb::MessageParser<game_table_leave_req>(() => new game_table_leave_req());
    public static pb::MessageParser<game_table_leave_req> Parser { get { return _parser; } }

    public const int TableidFieldNumber = 1;
    private ulong tableid_;
    public ulong Tableid {
      get { return tableid_; }
      set { tableid_ = value; }
    }

    public const int UserposFieldNumber = 2;
    private int userpos_;
    public int Userpos {
      get { return userpos_; }
      set { userpos_ = value; }
    }

    public const int GameTypeFieldNumber = 3;
    private int gameType_;
    public int GameType {
      get { return gameType_; }
      set { gameType_ = value; }
    }

    public void WriteTo(pb::CodedOutputStream output) {
      if (Tableid != 0) {
        output.WriteRawTag(8);
        output.WriteUInt64(Tableid);
      }
      if (Userpos != 0) {
        output.WriteRawTag(16);
        output.WriteInt32(Userpos);
      }
      if (GameType != 0) {
        output.WriteRawTag(24);
        output.WriteInt32(GameType);
      }
    }

    /// <summary>
    /// For example, Tableid 1, Userpos 2 and GameType 0 give (1 + 1) + (1 + 1) = 4 bytes, since
    /// GameType is left off.
    /// </summary>
    public int CalculateSize() {
      int size = 0;
      if (Tableid != 0) {
        size += 1 + pb::CodedOutputStream.ComputeUInt64Size(Tableid);
      }
      if (Userpos != 0) {
        size += 1 + pb::CodedOutputStream.ComputeInt32Size(Userpos);
      }
      if (GameType != 0) {
        size += 1 + pb::CodedOutputStream.ComputeInt32Size(GameType);
      }
      return size;
    }

    /// <summary>
    /// Values are read in whatever order their tags arrive. A missing field keeps what the object
    /// already held, which is the default for a fresh object from Parser.
    /// </summary>
    public void MergeFrom(pb::CodedInputStream input) {
      uint tag;
      while ((tag = input.ReadTag()) != 0) {
        switch(tag) {
          default:
            input.SkipLastField();
            break;
          case 8: {
            Tableid = input.ReadUInt64();
            break;
          }
          case 16: {
            Userpos = input.ReadInt32();
            break;
          }
          case 24: {
            GameType = input.ReadInt32();
            break;
          }
        }
      }
    }

  }

  /// <summary>
  /// Reply to the leave request.
  /// </summary>
  public sealed class game_table_leave_ack : pb::IMessage {
    private static readonly pb::MessageParser<game_table_leave_ack> _parser = new pb::MessageParser<game_table_leave_ack>(() => new game_table_leave_ack());
    public static pb::MessageParser<game_table_leave_ack> Parser { get { return _parser; } }

    /// <summary>
    /// RetCode is written only when non-zero, so a 0 code produces an empty message.
    /// </summary>
    public const int RetCodeFieldNumber = 1;
    private int retCode_;
    public int RetCode {
      get { return retCode_; }
      set { retCode_ = value; }
    }

    public void WriteTo(pb::CodedOutputStream output) {
      if (RetCode != 0) {
        output.WriteRawTag(8);
        output.WriteInt32(RetCode);
      }
    }

    /// <summary>
    /// Returns 0 for a zero code and 11 for any negative code, since a negative int32 is written as
    /// a 10-byte varint.
    /// </summary>
    public int CalculateSize() {
      int size = 0;
      if (RetCode != 0) {
        size += 1 + pb::CodedOutputStream.ComputeInt32Size(RetCode);
      }
      return size;
    }

    /// <summary>
    /// A stream that carries only unknown fields leaves RetCode at 0.
    /// </summary>
    public void MergeFrom(pb::CodedInputStream input) {
      uint tag;
      while ((tag = input.ReadTag()) != 0) {
        switch(tag) {
          default:
            input.SkipLastField();
            break;
          case 8: {
            RetCode = input.ReadInt32();
            break;
          }
        }
      }
    }

  }

  /// <summary>
  /// Tells the server the player is ready.
  /// </summary>
  public sealed class game_table_ready_req : pb::IMessage {
    private static readonly pb::MessageParser<game_table_ready_req> _parser = new pb::MessageParser<game_table_ready_req>(() => new game_table_ready_req());
    public static pb::MessageParser<game_table_ready_req> Parser { get { return _parser; } }

    public const int TableidFieldNumber = 1;
    private ulong tableid_;
    public ulong Tableid {
      get { return tableid_; }
      set { tableid_ = value; }
    }

    public const int UserposFieldNumber = 2;
    private int userpos_;
    public int Userpos {
      get { return userpos_; }
      set { userpos_ = value; }
    }

    public const int GameTypeFieldNumber = 3;
    private int gameType_;
    public int GameType {
      get { return gameType_; }
      set { gameType_ = value; }
    }

    /// <summary>
    /// Writes the same tags as game_table_leave_req: 8 for the ulong table id, and 16 and 24 for
    /// the two int32 fields.
    /// </summary>
    public void WriteTo(pb::CodedOutputStream output) {
      if (Tableid != 0) {
        output.WriteRawTag(8);
        output.WriteUInt64(Tableid);
      }
      if (Userpos != 0) {
        output.WriteRawTag(16);
        output.WriteInt32(Userpos);
      }
      if (GameType != 0) {
        output.WriteRawTag(24);
        output.WriteInt32(GameType);
      }
    }

    public int CalculateSize() {
      int size = 0;
      if (Tableid != 0) {
        size += 1 + pb::CodedOutputStream.ComputeUInt64Size(Tableid);
      }
      if (Userpos != 0) {
        size += 1 + pb::CodedOutputStream.ComputeInt32Size(Userpos);
      }
      if (GameType != 0) {
        size += 1 + pb::CodedOutputStream.ComputeInt32Size(GameType);
      }
      return size;
    }

    /// <summary>
    /// ReadInt32 accepts the 10-byte sign-extended form that WriteInt32 produces for negative
    /// values, so negative positions or types survive a round trip.
    /// </summary>
    public void MergeFrom(pb::CodedInputStream input) {
      uint tag;
      while ((tag = input.ReadTag()) != 0) {
        switch(tag) {
          default:
            input.SkipLastField();
            break;
          case 8: {
            Tableid = input.ReadUInt64();
            break;
          }
          case 16: {
            Userpos = input.ReadInt32();
            break;
          }
          case 24: {
            GameType = input.ReadInt32();
            break;
          }
        }
      }
    }

  }

  /// <summary>
  /// Table timer: seconds left and the whole interval.
  /// </summary>
  public sealed class game_timer_info : pb::IMessage {
    private static readonly pb::MessageParser<game_timer_info> _parser = new pb::MessageParser<game_timer_info>(() => new game_timer_info());
    public static pb::MessageParser<game_timer_info> Parser { get { return _parser; } }

    /// <summary>
    /// Both times are int64 varints without zigzag encoding, so a negative value takes the full 10
    /// bytes.
    /// </summary>
    public const int TimerRemainTimeFieldNumber = 1;
    private long timerRemainTime_;
    public long TimerRemainTime {
      get { return timerRemainTime_; }
      set { timerRemainTime_ = value; }
    }

    public const int TimerTotalIntervalTimeFieldNumber = 2;
    private long timerTotalIntervalTime_;
    public long TimerTotalIntervalTime {
      get { return timerTotalIntervalTime_; }
      set { timerTotalIntervalTime_ = value; }
    }

    public void WriteTo(pb::CodedOutputStream output) {
      if (TimerRemainTime != 0) {
        output.WriteRawTag(8);
        output.WriteInt64(TimerRemainTime);
      }
      if (TimerTotalIntervalTime != 0) {
        output.WriteRawTag(16);
        output.WriteInt64(TimerTotalIntervalTime);
      }
    }

    /// <summary>
    /// For example, TimerRemainTime 30 and TimerTotalIntervalTime 300 give (1 + 1) + (1 + 2) = 5
    /// bytes.
    /// </summary>
    public int CalculateSize() {
      int size = 0;
      if (TimerRemainTime != 0) {
        size += 1 + pb::CodedOutputStream.ComputeInt64Size(TimerRemainTime);
      }
      if (TimerTotalIntervalTime != 0) {
        size += 1 + pb::CodedOutputStream.ComputeInt64Size(TimerTotalIntervalTime);
      }
      return size;
    }

    /// <summary>
    /// Tag 8 is field 1 and tag 16 is field 2, both as varints. A value that is missing from the
    /// input stays at its current value.
    /// </summary>
    public void MergeFrom(pb::CodedInputStream input) {
      uint tag;
      while ((tag = input.ReadTag()) != 0) {
        switch(tag) {
          default:
            input.SkipLastField();
            break;
          case 8: {
            TimerRemainTime = input.ReadInt64();
            break;
          }
          case 16: {
            TimerTotalIntervalTime = input.ReadInt64();
            break;
          }
        }
      }
    }

  }

  /// <summary>
  /// Empty keep-alive request.
  /// </summary>
  public sealed class keep_live_req : pb::IMessage {
    private static readonly pb::MessageParser<keep_live_req> _parser = new pb::MessageParser<keep_live_req>(() => new keep_live_req());
    public static pb::MessageParser<keep_live_req> Parser { get { return _parser; } }

    /// <summary>
    /// Writes nothing, so the message body is always zero bytes, and CalculateSize returns 0 to
    /// match.
    /// </summary>
    public void WriteTo(pb::CodedOutputStream output) {
    }

    public int CalculateSize() {
      int size = 0;
      return size;
    }

    /// <summary>
    /// Any bytes received are treated as unknown fields and skipped, which leaves the object
    /// unchanged.
    /// </summary>
    public void MergeFrom(pb::CodedInputStream input) {
      uint tag;
      while ((tag = input.ReadTag()) != 0) {
        switch(tag) {
          default:
            input.SkipLastField();
            break;
        }
      }
    }

  }

  /// <summary>
  /// Reply to a login request.
  /// </summary>
  public sealed class login_ack : pb::IMessage {
    private static readonly pb::MessageParser<login_ack> _parser = new pb::MessageParser<login_ack>(() => new login_ack());
    public static pb::MessageParser<login_ack> Parser { get { return _parser; } }

    public const int RetCodeFieldNumber = 1;
    private int retCode_;
    public int RetCode {
      get { return retCode_; }
      set { retCode_ = value; }
    }

    public const int AvatarIdFieldNumber = 2;
    private ulong avatarId_;
    public ulong AvatarId {
      get { return avatarId_; }
      set { avatarId_ = value; }
    }

    public const int IsAutoLoginFieldNumber = 3;
    private bool isAutoLogin_;
    public bool IsAutoLogin {
      get { return isAutoLogin_; }
      set { isAutoLogin_ = value; }
    }

    public const int IsInBattleFieldNumber = 4;
    private bool isInBattle_;
    public bool IsInBattle {
      get { return isInBattle_; }
      set { isInBattle_ = value; }
    }

    /// <summary>
    /// Tags 8, 16, 24 and 32 are fields 1 to 4 as varints. A login_ack with RetCode 0, AvatarId 0
    /// and both flags false is written as zero bytes.
    /// </summary>
    public void WriteTo(pb::CodedOutputStream output) {
      if (RetCode != 0) {
        output.WriteRawTag(8);
        output.WriteInt32(RetCode);
      }
      if (AvatarId != 0) {
        output.WriteRawTag(16);
        output.WriteUInt64(AvatarId);
      }
      if (IsAutoLogin != false) {
        output.WriteRawTag(24);
        output.WriteBool(IsAutoLogin);
      }
      if (IsInBattle != false) {
        output.WriteRawTag(32);
        output.WriteBool(IsInBattle);
      }
    }

    /// <summary>
    /// For example, RetCode 0, AvatarId 5, IsAutoLogin true and IsInBattle false give (1 + 1) + (1
    /// + 1) = 4 bytes.
    /// </summary>
    public int CalculateSize() {
      int size = 0;
      if (RetCode != 0) {
        size += 1 + pb::CodedOutputStream.ComputeInt32Size(RetCode);
      }
      if (AvatarId != 0) {
        size += 1 + pb::CodedOutputStream.ComputeUInt64Size(AvatarId);
      }
      if (IsAutoLogin != false) {
        size += 1 + 1;
      }
      if (IsInBattle != false) {
        size += 1 + 1;
      }
      return size;
    }

    public void MergeFrom(pb::CodedInputStream input) {
      uint tag;
      while ((tag = input.ReadTag()) != 0) {
        switch(tag) {
          default:
            input.SkipLastField();
            break;
          case 8: {
            RetCode = input.ReadInt32();
            break;
          }
          case 16: {
            AvatarId = input.ReadUInt64();
            break;
          }
          case 24: {
            IsAutoLogin = input.ReadBool();
            break;
          }
          // ReadBool treats any non-zero varint as true.
          case 32: {
            IsInBattle = input.ReadBool();
            break;
          }
        }
      }
    }

  }

  /// <summary>
  /// Empty request for the notice list.
  /// </summary>
  public sealed class notice_get_req : pb::IMessage {
    private static readonly pb::MessageParser<notice_get_req> _parser = new pb::MessageParser<notice_get_req>(() => new notice_get_req());
    public static pb::MessageParser<notice_get_req> Parser { get { return _parser; } }

    /// <summary>
    /// The message has no fields, so its body is always empty and CalculateSize is always 0.
    /// </summary>
    public void WriteTo(pb::CodedOutputStream output) {
    }

    public int CalculateSize() {
      int size = 0;
      return size;
    }

    /// <summary>
    /// The loop still drains the input, skipping any fields it finds, so a non-empty body is
    /// accepted.
    /// </summary>
    public void MergeFrom(pb::CodedInputStream input) {
      uint tag;
      while ((tag = input.ReadTag()) != 0) {
        switch(tag) {
          default:
            input.SkipLastField();
            break;
        }
      }
    }

  }

  /// <summary>
  /// One board cell: position and tile type.
  /// </summary>
  public sealed class sanxiao_data_info : pb::IMessage {
    private static readonly pb::MessageParser<sanxiao_data_info> _parser = new pb::MessageParser<sanxiao_data_info>(() => new sanxiao_data_info());
    public static pb::MessageParser<sanxiao_data_info> Parser { get { return _parser; } }

    /// <summary>
    /// All three fields are int32 varints under tags 8, 16 and 24. A cell at 0,0 with DateType 0
    /// writes zero bytes, but it still counts as a present element inside a list or a nested field.
    /// </summary>
    public const int PosXFieldNumber = 1;
    private int posX_;
    public int PosX {
      get { return posX_; }
      set { posX_ = value; }
    }

    public const int PosYFieldNumber = 2;
    private int posY_;
    public int PosY {
      get { return posY_; }
      set { posY_ = value; }
    }

    public const int DateTypeFieldNumber = 3;
    private int dateType_;
    public int DateType {
      get { return dateType_; }
      set { dateType_ = value; }
    }

    public void WriteTo(pb::CodedOutputStream output) {
      if (PosX != 0) {
        output.WriteRawTag(8);
        output.WriteInt32(PosX);
      }
      if (PosY != 0) {
        output.WriteRawTag(16);
        output.WriteInt32(PosY);
      }
      if (DateType != 0) {
        output.WriteRawTag(24);
        output.WriteInt32(DateType);
      }
    }

    /// <summary>
    /// For example, PosX 3, PosY 4 and DateType 1 give 2 + 2 + 2 = 6 bytes. As an element of a
    /// parent's list, the cell costs 1 tag byte, 1 length byte and those 6 bytes, so 8 in total.
    /// </summary>
    public int CalculateSize() {
      int size = 0;
      if (PosX != 0) {
        size += 1 + pb::CodedOutputStream.ComputeInt32Size(PosX);
      }
      if (PosY != 0) {
        size += 1 + pb::CodedOutputStream.ComputeInt32Size(PosY);
      }
      if (DateType != 0) {
        size += 1 + pb::CodedOutputStream.ComputeInt32Size(DateType);
      }
      return size;
    }

    public void MergeFrom(pb::CodedInputStream input) {
      uint tag;
      while ((tag = input.ReadTag()) != 0) {
        switch(tag) {
          default:
            input.SkipLastField();
            break;
          case 8: {
            PosX = input.ReadInt32();
            break;
          }
          case 16: {
            PosY = input.ReadInt32();
            break;
          }
          case 24: {
            DateType = input.ReadInt32();
            break;
          }
        }
      }
    }

  }

  /// <summary>
  /// A move: the swapped pair and the cells to clear.
  /// </summary>
  public sealed class sanxiao_action_info : pb::IMessage {
    private static readonly pb::MessageParser<sanxiao_action_info> _parser = new pb::MessageParser<sanxiao_action_info>(() => new sanxiao_action_info());
    public static pb::MessageParser<sanxiao_action_info> Parser { get { return _parser; } }

    public const int DateClickFieldNumber = 1;
    private global::ProtocolCs.sanxiao_data_info dateClick_;
    public global::ProtocolCs.sanxiao_data_info DateClick {
      get { return dateClick_; }
      set { dateClick_ = value; }
    }

    public const int DateTargetFieldNumber = 2;
    private global::ProtocolCs.sanxiao_data_info dateTarget_;
    public global::ProtocolCs.sanxiao_data_info DateTarget {
      get { return dateTarget_; }
      set { dateTarget_ = value; }
    }

    public const int DateListFieldNumber = 3;
    /// <summary>
    /// The codec pairs tag 26 (field 3, length-delimited) with the element parser, so the
    /// RepeatedField can write, size and read each element on its own.
    /// </summary>
    private static readonly pb::FieldCodec<global::ProtocolCs.sanxiao_data_info> _repeated_dateList_codec
        = pb::FieldCodec.ForMessage(26, global::ProtocolCs.sanxiao_data_info.Parser);
    /// <summary>
    /// The list is readonly and exposed only through a getter, so the list object is never
    /// replaced. Callers add items to it or remove them, and MergeFrom appends to it.
    /// </summary>
    private readonly pbc::RepeatedField<global::ProtocolCs.sanxiao_data_info> dateList_ = new pbc::RepeatedField<global::ProtocolCs.sanxiao_data_info>();
    public pbc::RepeatedField<global::ProtocolCs.sanxiao_data_info> DateList {
      get { return dateList_; }
    }

    public const int IsAutoFieldNumber = 4;
    private bool isAuto_;
    public bool IsAuto {
      get { return isAuto_; }
      set { isAuto_ = value; }
    }

    /// <summary>
    /// Wire order is field 1, then field 2, then each list element in list order under its own tag
    /// 26, then field 4. An empty list writes nothing.
    /// </summary>
    public void WriteTo(pb::CodedOutputStream output) {
      if (dateClick_ != null) {
        output.WriteRawTag(10);
        output.WriteMessage(DateClick);
      }
      if (dateTarget_ != null) {
        output.WriteRawTag(18);
        output.WriteMessage(DateTarget);
      }
      dateList_.WriteTo(output, _repeated_dateList_codec);
      if (IsAuto != false) {
        output.WriteRawTag(32);
        output.WriteBool(IsAuto);
      }
    }

    public int CalculateSize() {
      int size = 0;
      if (dateClick_ != null) {
        size += 1 + pb::CodedOutputStream.ComputeMessageSize(DateClick);
      }
      if (dateTarget_ != null) {
        size += 1 + pb::CodedOutputStream.ComputeMessageSize(DateTarget);
      }
      // Each list element adds one tag byte plus a length prefix plus its own size; an empty list
      // adds 0.
      size += dateList_.CalculateSize(_repeated_dateList_codec);
      if (IsAuto != false) {
        size += 1 + 1;
      }
      return size;
    }

    /// <summary>
    /// Fields may arrive in any order and may be interleaved with list elements; each case updates
    /// only its own field.
    /// </summary>
    public void MergeFrom(pb::CodedInputStream input) {
      uint tag;
      while ((tag = input.ReadTag()) != 0) {
        switch(tag) {
          default:
            input.SkipLastField();
            break;
          // Tags 10 and 18 are fields 1 and 2 as length-delimited messages. As in avatar_info_ntf,
          // an existing message is merged into, not replaced.
          case 10: {
            if (dateClick_ == null) {
              dateClick_ = new global::ProtocolCs.sanxiao_data_info();
            }
            input.ReadMessage(dateClick_);
            break;
          }
          case 18: {
            if (dateTarget_ == null) {
              dateTarget_ = new global::ProtocolCs.sanxiao_data_info();
            }
            input.ReadMessage(dateTarget_);
            break;
          }
          case 26: {
            // Each tag 26 adds one element read by the codec's parser. Elements accumulate, so
            // calling MergeFrom twice on the same object with the same bytes gives the list
            // entries twice.
            dateList_.AddEntriesFrom(input, _repeated_dateList_codec);
            break;
          }
          case 32: {
            IsAuto = input.ReadBool();
            break;
          }
        }
      }
    }

  }

  /// <summary>
  /// Share and download addresses sent after login.
  /// </summary>
  public sealed class server_common_info_ntf : pb::IMessage {
    private static readonly pb::MessageParser<server_common_info_ntf> _parser = new pb::MessageParser<server_common_info_ntf>(() => new server_common_info_ntf());
    public static pb::MessageParser<server_common_info_ntf> Parser { get { return _parser; } }

    public const int ShareDownloadFieldNumber = 1;
    /// <summary>
    /// The strings start as empty rather than null, so WriteTo and CalculateSize can test Length
    /// without a null check.
    /// </summary>
    private string shareDownload_ = "";
    public string ShareDownload {
      get { return shareDownload_; }
      // CheckNotNull throws ArgumentNullException for null, which keeps the non-null rule that the
      // Length tests depend on. To clear the field, set it to an empty string.
      set { shareDownload_ = pb::ProtoPreconditions.CheckNotNull(value, "value"); }
    }

    public const int ShareIconFieldNumber = 2;
    private string shareIcon_ = "";
    public string ShareIcon {
      get { return shareIcon_; }
      set { shareIcon_ = pb::ProtoPreconditions.CheckNotNull(value, "value"); }
    }

    public const int ShareImageFieldNumber = 3;
    private string shareImage_ = "";
    public string ShareImage {
      get { return shareImage_; }
      set { shareImage_ = pb::ProtoPreconditions.CheckNotNull(value, "value"); }
    }

    /// <summary>
    /// Tags 10, 18 and 26 are fields 1 to 3 as length-delimited strings. An empty string is left
    /// off and reads back as empty.
    /// </summary>
    public void WriteTo(pb::CodedOutputStream output) {
      if (ShareDownload.Length != 0) {
        output.WriteRawTag(10);
        output.WriteString(ShareDownload);
      }
      if (ShareIcon.Length != 0) {
        output.WriteRawTag(18);
        output.WriteString(ShareIcon);
      }
      if (ShareImage.Length != 0) {
        output.WriteRawTag(26);
        output.WriteString(ShareImage);
      }
    }

    public int CalculateSize() {
      int size = 0;
      if (ShareDownload.Length != 0) {
        // ComputeStringSize counts the UTF-8 bytes plus their length prefix, so non-ASCII text
        // costs more than its character count. For example, three 3-byte characters cost 1 + 1 + 9
        // = 11.
        size += 1 + pb::CodedOutputStream.ComputeStringSize(ShareDownload);
      }
      if (ShareIcon.Length != 0) {
        size += 1 + pb::CodedOutputStream.ComputeStringSize(ShareIcon);
      }
      if (ShareImage.Length != 0) {
        size += 1 + pb::CodedOutputStream.ComputeStringSize(ShareImage);
      }
      return size;
    }

    public void MergeFrom(pb::CodedInputStream input) {
      uint tag;
      while ((tag = input.ReadTag()) != 0) {
        switch(tag) {
          default:
            input.SkipLastField();
            break;
          case 10: {
            // If the tag repeats, the later string replaces the earlier one.
            ShareDownload = input.ReadString();
            break;
          }
          case 18: {
            ShareIcon = input.ReadString();
            break;
          }
          case 26: {
            ShareImage = input.ReadString();
            break;
          }
        }
      }
    }

  }

  /// <summary>
  /// Tells the client it was put offline, with the reason.
  /// </summary>
  public sealed class server_kick_ntf : pb::IMessage {
    private static readonly pb::MessageParser<server_kick_ntf> _parser = new pb::MessageParser<server_kick_ntf>(() => new server_kick_ntf());
    public static pb::MessageParser<server_kick_ntf> Parser { get { return _parser; } }

    /// <summary>
    /// The reason is an int32 passed through as sent. A 0 reason is not written and reads back as
    /// 0, the same as a message with no reason at all.
    /// </summary>
    public const int ReasonFieldNumber = 1;
    private int reason_;
    public int Reason {
      get { return reason_; }
      set { reason_ = value; }
    }

    public void WriteTo(pb::CodedOutputStream output) {
      if (Reason != 0) {
        output.WriteRawTag(8);
        output.WriteInt32(Reason);
      }
    }

    public int CalculateSize() {
      int size = 0;
      if (Reason != 0) {
        size += 1 + pb::CodedOutputStream.ComputeInt32Size(Reason);
      }
      return size;
    }

    /// <summary>
    /// Tag 8 is field 1 as a varint, and any other tag is skipped.
    /// </summary>
    public void MergeFrom(pb::CodedInputStream input) {
      uint tag;
      while ((tag = input.ReadTag()) != 0) {
        switch(tag) {
          default:
            input.SkipLastField();
            break;
          case 8: {
            Reason = input.ReadInt32();
            break;
          }
        }
      }
    }

  }

}

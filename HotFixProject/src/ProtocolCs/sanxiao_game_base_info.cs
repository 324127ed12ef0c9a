/*
 * Defines the table-state message for the matching game and turns it to and from protobuf binary.
 * WriteTo writes each set field as a one-byte tag followed by its value. CalculateSize must add up
 * the same fields under the same conditions, because a parent message uses that number as the
 * length prefix. MergeFrom reads tags until the input ends and sends each one to its field. Two
 * fields hold nested messages, which stay null until they are assigned or read.
 */
using pb = global::Google.Protobuf;
using pbc = global::Google.Protobuf.Collections;
using pbr = global::Google.Protobuf.Reflection;
using scg = global::System.Collections.Generic;
namespace ProtocolCs {

  /// <summary>
  /// 三消游戏基本信息
  /// 239
  /// </summary>
  public sealed class sanxiao_game_base_info : pb::IMessage {
    /// <summary>
    /// The factory gives each parse a fresh instance, so parsed messages never share field state;
    /// ParseFrom on this parser then runs MergeFrom on that instance.
    /// </summary>
    private static readonly pb::MessageParser<sanxiao_game_base_info> _parser = new pb::MessageParser<sanxiao_game_base_info>(() => new sanxiao_game_base_info());
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public static pb::MessageParser<sanxiao_game_base_info> Parser { get { return _parser; } }

    /// <summary>
    /// 桌子ID
    /// </summary>
    public const int TableidFieldNumber = 1;
    /// <summary>
    /// A value of 0 is never written, so a receiver cannot tell 0 from a field that was not sent.
    /// </summary>
    private ulong tableid_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public ulong Tableid {
      get { return tableid_; }
      set {
        tableid_ = value;
      }
    }

    /// <summary>
    /// 桌子状态 -配表
    /// </summary>
    public const int TableStatFieldNumber = 2;
    private int tableStat_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int TableStat {
      get { return tableStat_; }
      set {
        tableStat_ = value;
      }
    }

    /// <summary>
    /// 桌子真人数量
    /// </summary>
    public const int GameUserCountFieldNumber = 3;
    private int gameUserCount_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int GameUserCount {
      get { return gameUserCount_; }
      set {
        gameUserCount_ = value;
      }
    }

    /// <summary>
    /// 最大玩家数量
    /// </summary>
    public const int GameUserMaxCountFieldNumber = 4;
    private int gameUserMaxCount_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int GameUserMaxCount {
      get { return gameUserMaxCount_; }
      set {
        gameUserMaxCount_ = value;
      }
    }

    /// <summary>
    /// 游戏模式
    /// </summary>
    public const int GameModeFieldNumber = 5;
    /// <summary>
    /// A null value means the field is left off the wire entirely. Callers must null-check it after
    /// parsing, because a message without field 5 leaves it null.
    /// </summary>
    private game_mode_sanxiao gameMode_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public game_mode_sanxiao GameMode {
      get { return gameMode_; }
      set {
        gameMode_ = value;
      }
    }

    /// <summary>
    /// 当前操作位置
    /// </summary>
    public const int PosCurrentFieldNumber = 6;
    private int posCurrent_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int PosCurrent {
      get { return posCurrent_; }
      set {
        posCurrent_ = value;
      }
    }

    /// <summary>
    /// 当前入场位置
    /// </summary>
    public const int PosReEnterFieldNumber = 7;
    private int posReEnter_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int PosReEnter {
      get { return posReEnter_; }
      set {
        posReEnter_ = value;
      }
    }

    /// <summary>
    /// 游戏时间
    /// </summary>
    public const int TimerInfoFieldNumber = 8;
    /// <summary>
    /// The same null rule as GameMode applies: it is only created when set or when tag 66 arrives.
    /// </summary>
    private game_timer_info timerInfo_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public game_timer_info TimerInfo {
      get { return timerInfo_; }
      set {
        timerInfo_ = value;
      }
    }

    /// <summary>
    /// 游戏刚开始初始化标志
    /// </summary>
    public const int IsGameInitStartFieldNumber = 9;
    private bool isGameInitStart_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public bool IsGameInitStart {
      get { return isGameInitStart_; }
      set {
        isGameInitStart_ = value;
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void WriteTo(pb::CodedOutputStream output) {
      // Each tag is the field number shifted left by three, OR'd with the wire type; 8 is field 1
      // with type 0 (varint), and 16, 24 and 32 follow for fields 2 to 4.
      if (Tableid != 0UL) {
        output.WriteRawTag(8);
        output.WriteUInt64(Tableid);
      }
      if (TableStat != 0) {
        output.WriteRawTag(16);
        output.WriteInt32(TableStat);
      }
      if (GameUserCount != 0) {
        output.WriteRawTag(24);
        output.WriteInt32(GameUserCount);
      }
      if (GameUserMaxCount != 0) {
        output.WriteRawTag(32);
        output.WriteInt32(GameUserMaxCount);
      }
      // The check reads the backing field directly. Tag 42 is field 5 with wire type 2
      // (length-delimited), and WriteMessage writes the nested message's size before its bytes.
      if (gameMode_ != null) {
        output.WriteRawTag(42);
        output.WriteMessage(GameMode);
      }
      if (PosCurrent != 0) {
        output.WriteRawTag(48);
        output.WriteInt32(PosCurrent);
      }
      if (PosReEnter != 0) {
        output.WriteRawTag(56);
        output.WriteInt32(PosReEnter);
      }
      if (timerInfo_ != null) {
        output.WriteRawTag(66);
        output.WriteMessage(TimerInfo);
      }
      // Only true is written; tag 72 is field 9, varint, so a false flag costs no bytes.
      if (IsGameInitStart != false) {
        output.WriteRawTag(72);
        output.WriteBool(IsGameInitStart);
      }
    }

    /// <summary>
    /// Returns the exact byte count WriteTo will produce. The leading 1 is the tag byte, since
    /// every tag here is below 128 and fits one varint byte. For example, Tableid = 300 gives 1 + 2
    /// = 3 bytes.
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int CalculateSize() {
      int size = 0;
      if (Tableid != 0UL) {
        size += 1 + pb::CodedOutputStream.ComputeUInt64Size(Tableid);
      }
      if (TableStat != 0) {
        // A negative int32 is sign-extended to a 10-byte varint, so TableStat = -1 adds 1 + 10 =
        // 11 bytes, while TableStat = 5 adds 2.
        size += 1 + pb::CodedOutputStream.ComputeInt32Size(TableStat);
      }
      if (GameUserCount != 0) {
        size += 1 + pb::CodedOutputStream.ComputeInt32Size(GameUserCount);
      }
      if (GameUserMaxCount != 0) {
        size += 1 + pb::CodedOutputStream.ComputeInt32Size(GameUserMaxCount);
      }
      if (gameMode_ != null) {
        size += 1 + pb::CodedOutputStream.ComputeMessageSize(GameMode);
      }
      if (PosCurrent != 0) {
        size += 1 + pb::CodedOutputStream.ComputeInt32Size(PosCurrent);
      }
      if (PosReEnter != 0) {
        size += 1 + pb::CodedOutputStream.ComputeInt32Size(PosReEnter);
      }
      if (timerInfo_ != null) {
        size += 1 + pb::CodedOutputStream.ComputeMessageSize(TimerInfo);
      }
      if (IsGameInitStart != false) {
        // Fixed at one tag byte plus one value byte, because a true bool encodes as the single
        // varint byte 1.
        size += 1 + 1;
      }
      return size;
    }

    /// <summary>
    /// Reads tag after tag until ReadTag returns 0 at the end of the input. Fields that do not
    /// appear keep their current values, so merging into an instance that was already used mixes
    /// old and new state.
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void MergeFrom(pb::CodedInputStream input) {
      uint tag;
      while ((tag = input.ReadTag()) != 0) {
        switch(tag) {
          // An unrecognised tag has its value skipped rather than failing the parse, so fields
          // unknown to this class are dropped without error.
          default:
            input.SkipLastField();
            break;
          case 8: {
            Tableid = input.ReadUInt64();
            break;
          }
          case 16: {
            TableStat = input.ReadInt32();
            break;
          }
          case 24: {
            GameUserCount = input.ReadInt32();
            break;
          }
          case 32: {
            GameUserMaxCount = input.ReadInt32();
            break;
          }
          case 42: {
            // The existing sub-message is reused, so a repeated tag 42 merges into it instead of
            // replacing it.
            if (gameMode_ == null) {
              gameMode_ = new game_mode_sanxiao();
            }
            input.ReadMessage(gameMode_);
            break;
          }
          case 48: {
            PosCurrent = input.ReadInt32();
            break;
          }
          case 56: {
            PosReEnter = input.ReadInt32();
            break;
          }
          case 66: {
            if (timerInfo_ == null) {
              timerInfo_ = new game_timer_info();
            }
            input.ReadMessage(timerInfo_);
            break;
          }
          // Any nonzero varint reads as true.
          case 72: {
            IsGameInitStart = input.ReadBool();
            break;
          }
        }
      }
    }

  }

}

/*
 * Request message for a player's move at a table: table id, seat, game type, action type and a
 * nested action message. WriteTo writes fields 1 to 5 in order, leaving out zeros and a null
 * action. CalculateSize follows the same conditions so the length prefix it feeds stays exact.
 * MergeFrom fills the fields from any tag order and merges field 5 into an existing action object.
 */
using pb = global::Google.Protobuf;
using pbc = global::Google.Protobuf.Collections;
using pbr = global::Google.Protobuf.Reflection;
using scg = global::System.Collections.Generic;
namespace ProtocolCs {

  /// <summary>
  /// 操作请求
  /// 191
  /// </summary>
  public sealed class game_sanxiao_action_req : pb::IMessage {
    private static readonly pb::MessageParser<game_sanxiao_action_req> _parser = new pb::MessageParser<game_sanxiao_action_req>(() => new game_sanxiao_action_req());
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public static pb::MessageParser<game_sanxiao_action_req> Parser { get { return _parser; } }

    /// <summary>
    /// 桌子ID
    /// </summary>
    public const int TableidFieldNumber = 1;
    private ulong tableid_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public ulong Tableid {
      get { return tableid_; }
      set {
        tableid_ = value;
      }
    }

    /// <summary>
    /// 操作者位置
    /// </summary>
    public const int UserposFieldNumber = 2;
    /// <summary>
    /// Seat 0 is not written, so the receiver simply reads the default 0 for it.
    /// </summary>
    private int userpos_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int Userpos {
      get { return userpos_; }
      set {
        userpos_ = value;
      }
    }

    /// <summary>
    /// 子游戏类型
    /// </summary>
    public const int GameTypeFieldNumber = 3;
    private int gameType_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int GameType {
      get { return gameType_; }
      set {
        gameType_ = value;
      }
    }

    /// <summary>
    /// 玩家操作类型
    /// </summary>
    public const int ActionTypeFieldNumber = 4;
    private int actionType_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int ActionType {
      get { return actionType_; }
      set {
        actionType_ = value;
      }
    }

    /// <summary>
    /// 操作
    /// </summary>
    public const int ActionInfoFieldNumber = 5;
    /// <summary>
    /// Null means the request carries no field 5 at all. Reading tag 42 creates the object if
    /// needed.
    /// </summary>
    private sanxiao_action_info actionInfo_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public sanxiao_action_info ActionInfo {
      get { return actionInfo_; }
      set {
        actionInfo_ = value;
      }
    }

    /// <summary>
    /// Tags 8, 16, 24 and 32 are fields 1 to 4 as varints. Tag 42 is field 5, length-delimited, and
    /// its body comes from the nested message's own WriteTo.
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void WriteTo(pb::CodedOutputStream output) {
      if (Tableid != 0UL) {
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
      if (ActionType != 0) {
        output.WriteRawTag(32);
        output.WriteInt32(ActionType);
      }
      if (actionInfo_ != null) {
        output.WriteRawTag(42);
        output.WriteMessage(ActionInfo);
      }
    }

    /// <summary>
    /// Example: Tableid = 1000, Userpos = 1, GameType = 2, ActionType = 3 and a null ActionInfo
    /// give (1 + 2) + 2 + 2 + 2 = 9 bytes. A negative Userpos would take 11 bytes instead of 2.
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int CalculateSize() {
      int size = 0;
      if (Tableid != 0UL) {
        size += 1 + pb::CodedOutputStream.ComputeUInt64Size(Tableid);
      }
      if (Userpos != 0) {
        size += 1 + pb::CodedOutputStream.ComputeInt32Size(Userpos);
      }
      if (GameType != 0) {
        size += 1 + pb::CodedOutputStream.ComputeInt32Size(GameType);
      }
      if (ActionType != 0) {
        size += 1 + pb::CodedOutputStream.ComputeInt32Size(ActionType);
      }
      if (actionInfo_ != null) {
        size += 1 + pb::CodedOutputStream.ComputeMessageSize(ActionInfo);
      }
      return size;
    }

    /// <summary>
    /// Loops until ReadTag returns 0 at the end of the input. Scalars take the last value seen, and
    /// fields not present keep what the instance already held.
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void MergeFrom(pb::CodedInputStream input) {
      uint tag;
      while ((tag = input.ReadTag()) != 0) {
        switch(tag) {
          default:
            // Unknown tags have their values skipped, so the read goes on.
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
            ActionType = input.ReadInt32();
            break;
          }
          case 42: {
            // An existing ActionInfo is reused, so a second tag 42 merges into the first instead
            // of replacing it.
            if (actionInfo_ == null) {
              actionInfo_ = new sanxiao_action_info();
            }
            input.ReadMessage(actionInfo_);
            break;
          }
        }
      }
    }

  }

}

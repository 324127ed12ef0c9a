/*
 * Describes one seated player in the matching game: id, nested profile, seat, status, scores, and
 * two lists of number entries. Encoding uses the same tag-then-value scheme as the other messages.
 * The two lists go through static codecs whose tags must match the read cases 58 and 74. The lists
 * belong to the instance and are never null. Reading appends to them rather than replacing their
 * contents.
 */
using pb = global::Google.Protobuf;
using pbc = global::Google.Protobuf.Collections;
using pbr = global::Google.Protobuf.Reflection;
using scg = global::System.Collections.Generic;
namespace ProtocolCs {

  /// <summary>
  /// 玩家身上的参与三消游戏标记
  /// </summary>
  public sealed class sanxiao_avatar_info : pb::IMessage {
    /// <summary>
    /// Each parse builds a new instance, so list contents never carry over from earlier messages
    /// parsed by the same parser.
    /// </summary>
    private static readonly pb::MessageParser<sanxiao_avatar_info> _parser = new pb::MessageParser<sanxiao_avatar_info>(() => new sanxiao_avatar_info());
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public static pb::MessageParser<sanxiao_avatar_info> Parser { get { return _parser; } }

    /// <summary>
    /// 玩家ID
    /// </summary>
    public const int AvatarIdFieldNumber = 1;
    private ulong avatarId_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public ulong AvatarId {
      get { return avatarId_; }
      set {
        avatarId_ = value;
      }
    }

    /// <summary>
    /// 玩家信息
    /// </summary>
    public const int InfoBaseFieldNumber = 2;
    /// <summary>
    /// Null until it is set or tag 18 (field 2, length-delimited) is read; WriteTo and
    /// CalculateSize skip it while it is null.
    /// </summary>
    private avatar_info_base infoBase_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public avatar_info_base InfoBase {
      get { return infoBase_; }
      set {
        infoBase_ = value;
      }
    }

    /// <summary>
    /// 玩家位置
    /// </summary>
    public const int AvatarPosFieldNumber = 3;
    private int avatarPos_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int AvatarPos {
      get { return avatarPos_; }
      set {
        avatarPos_ = value;
      }
    }

    /// <summary>
    /// 玩家状态
    /// </summary>
    public const int AvatarStatusFieldNumber = 4;
    private int avatarStatus_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int AvatarStatus {
      get { return avatarStatus_; }
      set {
        avatarStatus_ = value;
      }
    }

    /// <summary>
    /// 玩家积分--本场积分
    /// </summary>
    public const int ScoreCurrFieldNumber = 5;
    private int scoreCurr_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int ScoreCurr {
      get { return scoreCurr_; }
      set {
        scoreCurr_ = value;
      }
    }

    /// <summary>
    /// 玩家算分时候的玩家状态
    /// </summary>
    public const int AvatarActionTypeFieldNumber = 6;
    private int avatarActionType_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int AvatarActionType {
      get { return avatarActionType_; }
      set {
        avatarActionType_ = value;
      }
    }

    /// <summary>
    /// 玩家数字
    /// </summary>
    public const int DataListFieldNumber = 7;
    /// <summary>
    /// Tag 58 is field 7 with wire type 2. The codec writes and reads each element as its own
    /// tagged, length-prefixed entry, and its tag must equal case 58 in MergeFrom.
    /// </summary>
    private static readonly pb::FieldCodec<global::ProtocolCs.sanxiao_data_info> _repeated_dataList_codec
        = pb::FieldCodec.ForMessage(58, global::ProtocolCs.sanxiao_data_info.Parser);
    /// <summary>
    /// Readonly and exposed without a setter. To change the list, edit its contents; the list
    /// itself cannot be swapped, so it is never null.
    /// </summary>
    private readonly pbc::RepeatedField<global::ProtocolCs.sanxiao_data_info> dataList_ = new pbc::RepeatedField<global::ProtocolCs.sanxiao_data_info>();
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public pbc::RepeatedField<global::ProtocolCs.sanxiao_data_info> DataList {
      get { return dataList_; }
    }

    /// <summary>
    /// 玩家操作 -添加的数字
    /// </summary>
    public const int ActionInfoFieldNumber = 8;
    private sanxiao_action_info actionInfo_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public sanxiao_action_info ActionInfo {
      get { return actionInfo_; }
      set {
        actionInfo_ = value;
      }
    }

    /// <summary>
    /// 玩家变量列表
    /// </summary>
    public const int ChangeDateListFieldNumber = 9;
    /// <summary>
    /// Tag 74 is field 9 with wire type 2, and it must match case 74 in MergeFrom. The element type
    /// is the same as DataList, but on the wire the two lists stay separate because their tags
    /// differ.
    /// </summary>
    private static readonly pb::FieldCodec<global::ProtocolCs.sanxiao_data_info> _repeated_changeDateList_codec
        = pb::FieldCodec.ForMessage(74, global::ProtocolCs.sanxiao_data_info.Parser);
    private readonly pbc::RepeatedField<global::ProtocolCs.sanxiao_data_info> changeDateList_ = new pbc::RepeatedField<global::ProtocolCs.sanxiao_data_info>();
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public pbc::RepeatedField<global::ProtocolCs.sanxiao_data_info> ChangeDateList {
      get { return changeDateList_; }
    }

    /// <summary>
    /// 玩家每局积分--用于结算
    /// </summary>
    public const int ScoreChangePerGameFieldNumber = 10;
    private int scoreChangePerGame_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int ScoreChangePerGame {
      get { return scoreChangePerGame_; }
      set {
        scoreChangePerGame_ = value;
      }
    }

    /// <summary>
    /// 玩家每轮积分--用于算每步的积分动画
    /// </summary>
    public const int ScoreChangePerActionFieldNumber = 11;
    private int scoreChangePerAction_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int ScoreChangePerAction {
      get { return scoreChangePerAction_; }
      set {
        scoreChangePerAction_ = value;
      }
    }

    /// <summary>
    /// Writes the fields in ascending field-number order, with each list emitted at its own field
    /// position. An unset scalar, a null sub-message or an empty list adds nothing.
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void WriteTo(pb::CodedOutputStream output) {
      if (AvatarId != 0UL) {
        output.WriteRawTag(8);
        output.WriteUInt64(AvatarId);
      }
      if (infoBase_ != null) {
        output.WriteRawTag(18);
        output.WriteMessage(InfoBase);
      }
      if (AvatarPos != 0) {
        output.WriteRawTag(24);
        output.WriteInt32(AvatarPos);
      }
      if (AvatarStatus != 0) {
        output.WriteRawTag(32);
        output.WriteInt32(AvatarStatus);
      }
      if (ScoreCurr != 0) {
        output.WriteRawTag(40);
        output.WriteInt32(ScoreCurr);
      }
      if (AvatarActionType != 0) {
        output.WriteRawTag(48);
        output.WriteInt32(AvatarActionType);
      }
      // Each element is written with tag 58 and a length prefix. An empty list writes no bytes.
      dataList_.WriteTo(output, _repeated_dataList_codec);
      if (actionInfo_ != null) {
        output.WriteRawTag(66);
        output.WriteMessage(ActionInfo);
      }
      changeDateList_.WriteTo(output, _repeated_changeDateList_codec);
      if (ScoreChangePerGame != 0) {
        output.WriteRawTag(80);
        output.WriteInt32(ScoreChangePerGame);
      }
      if (ScoreChangePerAction != 0) {
        output.WriteRawTag(88);
        output.WriteInt32(ScoreChangePerAction);
      }
    }

    /// <summary>
    /// Must agree with WriteTo field for field. A parent that embeds this message writes this
    /// number as the length prefix, and a mismatch breaks decoding of everything that follows.
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int CalculateSize() {
      int size = 0;
      if (AvatarId != 0UL) {
        size += 1 + pb::CodedOutputStream.ComputeUInt64Size(AvatarId);
      }
      if (infoBase_ != null) {
        size += 1 + pb::CodedOutputStream.ComputeMessageSize(InfoBase);
      }
      if (AvatarPos != 0) {
        size += 1 + pb::CodedOutputStream.ComputeInt32Size(AvatarPos);
      }
      if (AvatarStatus != 0) {
        size += 1 + pb::CodedOutputStream.ComputeInt32Size(AvatarStatus);
      }
      if (ScoreCurr != 0) {
        size += 1 + pb::CodedOutputStream.ComputeInt32Size(ScoreCurr);
      }
      if (AvatarActionType != 0) {
        size += 1 + pb::CodedOutputStream.ComputeInt32Size(AvatarActionType);
      }
      // The list's size already counts the tag and length bytes of every element. For example, two
      // elements of 3 bytes each give 2 × (1 + 1 + 3) = 10.
      size += dataList_.CalculateSize(_repeated_dataList_codec);
      if (actionInfo_ != null) {
        size += 1 + pb::CodedOutputStream.ComputeMessageSize(ActionInfo);
      }
      size += changeDateList_.CalculateSize(_repeated_changeDateList_codec);
      if (ScoreChangePerGame != 0) {
        size += 1 + pb::CodedOutputStream.ComputeInt32Size(ScoreChangePerGame);
      }
      if (ScoreChangePerAction != 0) {
        size += 1 + pb::CodedOutputStream.ComputeInt32Size(ScoreChangePerAction);
      }
      return size;
    }

    /// <summary>
    /// Scans tags until the end of the input. Scalars are overwritten, sub-messages are merged
    /// into, and list entries are appended.
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void MergeFrom(pb::CodedInputStream input) {
      uint tag;
      while ((tag = input.ReadTag()) != 0) {
        switch(tag) {
          default:
            // Skips the value of any tag this class does not handle, so the read can go on to the
            // next field.
            input.SkipLastField();
            break;
          case 8: {
            AvatarId = input.ReadUInt64();
            break;
          }
          case 18: {
            if (infoBase_ == null) {
              infoBase_ = new avatar_info_base();
            }
            input.ReadMessage(infoBase_);
            break;
          }
          case 24: {
            AvatarPos = input.ReadInt32();
            break;
          }
          case 32: {
            AvatarStatus = input.ReadInt32();
            break;
          }
          case 40: {
            ScoreCurr = input.ReadInt32();
            break;
          }
          case 48: {
            AvatarActionType = input.ReadInt32();
            break;
          }
          case 58: {
            // Appends rather than replaces. Calling MergeFrom twice on one instance doubles the
            // entries, so clear DataList first to get a true replacement.
            dataList_.AddEntriesFrom(input, _repeated_dataList_codec);
            break;
          }
          case 66: {
            // Reuses any existing ActionInfo, so values read for tag 66 are merged into it.
            if (actionInfo_ == null) {
              actionInfo_ = new sanxiao_action_info();
            }
            input.ReadMessage(actionInfo_);
            break;
          }
          case 74: {
            // Appends, in the same way as DataList.
            changeDateList_.AddEntriesFrom(input, _repeated_changeDateList_codec);
            break;
          }
          // Tag 80 is field 10, varint, and tag 88 is field 11.
          case 80: {
            ScoreChangePerGame = input.ReadInt32();
            break;
          }
          case 88: {
            ScoreChangePerAction = input.ReadInt32();
            break;
          }
        }
      }
    }

  }

}

/*
 * Carries one player's per-round score entry: seat, id and score as three plain scalar fields.
 * WriteTo skips any field that is zero. CalculateSize mirrors that choice, and MergeFrom reads the
 * fields back in any order, skipping tags it does not know.
 */
using pb = global::Google.Protobuf;
using pbc = global::Google.Protobuf.Collections;
using pbr = global::Google.Protobuf.Reflection;
using scg = global::System.Collections.Generic;
namespace ProtocolCs {

  /// <summary>
  /// 给客户端的子游戏每局结算信息
  /// </summary>
  public sealed class sanxiao_score_result_info : pb::IMessage {
    private static readonly pb::MessageParser<sanxiao_score_result_info> _parser = new pb::MessageParser<sanxiao_score_result_info>(() => new sanxiao_score_result_info());
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public static pb::MessageParser<sanxiao_score_result_info> Parser { get { return _parser; } }

    /// <summary>
    /// 玩家位置
    /// </summary>
    public const int AvatarPosFieldNumber = 1;
    private int avatarPos_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int AvatarPos {
      get { return avatarPos_; }
      set {
        avatarPos_ = value;
      }
    }

    /// <summary>
    /// 玩家ID
    /// </summary>
    public const int AvatarIdFieldNumber = 2;
    private ulong avatarId_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public ulong AvatarId {
      get { return avatarId_; }
      set {
        avatarId_ = value;
      }
    }

    /// <summary>
    /// 分数
    /// </summary>
    public const int ScorePergameFieldNumber = 3;
    private int scorePergame_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int ScorePergame {
      get { return scorePergame_; }
      set {
        scorePergame_ = value;
      }
    }

    /// <summary>
    /// Example: AvatarPos = 2, AvatarId = 0 and ScorePergame = 15 write the bytes 8, 2, 24, 15,
    /// four bytes in all, and CalculateSize returns 4. AvatarId is left out because it is 0.
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void WriteTo(pb::CodedOutputStream output) {
      if (AvatarPos != 0) {
        output.WriteRawTag(8);
        output.WriteInt32(AvatarPos);
      }
      if (AvatarId != 0UL) {
        output.WriteRawTag(16);
        output.WriteUInt64(AvatarId);
      }
      if (ScorePergame != 0) {
        output.WriteRawTag(24);
        output.WriteInt32(ScorePergame);
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int CalculateSize() {
      int size = 0;
      if (AvatarPos != 0) {
        size += 1 + pb::CodedOutputStream.ComputeInt32Size(AvatarPos);
      }
      if (AvatarId != 0UL) {
        size += 1 + pb::CodedOutputStream.ComputeUInt64Size(AvatarId);
      }
      // A negative score takes the 10-byte varint form, so ScorePergame = -1 adds 11 bytes.
      if (ScorePergame != 0) {
        size += 1 + pb::CodedOutputStream.ComputeInt32Size(ScorePergame);
      }
      return size;
    }

    /// <summary>
    /// An empty input leaves every field at its current value, which is 0 for a new instance. A
    /// repeated tag keeps the value read last.
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void MergeFrom(pb::CodedInputStream input) {
      uint tag;
      while ((tag = input.ReadTag()) != 0) {
        switch(tag) {
          // Unknown tags are skipped without error.
          default:
            input.SkipLastField();
            break;
          case 8: {
            AvatarPos = input.ReadInt32();
            break;
          }
          case 16: {
            AvatarId = input.ReadUInt64();
            break;
          }
          case 24: {
            ScorePergame = input.ReadInt32();
            break;
          }
        }
      }
    }

  }

}

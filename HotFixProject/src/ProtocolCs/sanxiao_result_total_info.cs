/*
 * Carries one player's total score entry: seat, id and score. The field numbers and wire types are
 * the same as in the per-round score message, so the bytes of either message decode into the
 * other. Zero fields are left out when writing, and the size count and the read loop follow the
 * same tags.
 */
using pb = global::Google.Protobuf;
using pbc = global::Google.Protobuf.Collections;
using pbr = global::Google.Protobuf.Reflection;
using scg = global::System.Collections.Generic;
namespace ProtocolCs {

  /// <summary>
  /// 给客户端的子游戏每局结算信息
  /// </summary>
  public sealed class sanxiao_result_total_info : pb::IMessage {
    private static readonly pb::MessageParser<sanxiao_result_total_info> _parser = new pb::MessageParser<sanxiao_result_total_info>(() => new sanxiao_result_total_info());
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public static pb::MessageParser<sanxiao_result_total_info> Parser { get { return _parser; } }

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
    public const int ScoreFieldNumber = 3;
    private int score_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int Score {
      get { return score_; }
      set {
        score_ = value;
      }
    }

    /// <summary>
    /// Writes fields 1 to 3 under tags 8, 16 and 24, all varints. An all-zero instance writes no
    /// bytes at all.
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
      if (Score != 0) {
        output.WriteRawTag(24);
        output.WriteInt32(Score);
      }
    }

    /// <summary>
    /// Adds one tag byte plus the varint length for each nonzero field. For example, AvatarPos = 1
    /// and Score = 200 give (1 + 1) + (1 + 2) = 5 bytes.
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int CalculateSize() {
      int size = 0;
      if (AvatarPos != 0) {
        size += 1 + pb::CodedOutputStream.ComputeInt32Size(AvatarPos);
      }
      if (AvatarId != 0UL) {
        size += 1 + pb::CodedOutputStream.ComputeUInt64Size(AvatarId);
      }
      if (Score != 0) {
        size += 1 + pb::CodedOutputStream.ComputeInt32Size(Score);
      }
      return size;
    }

    /// <summary>
    /// Reads until the input ends. A field missing from the input keeps its prior value, so reusing
    /// an instance can leave an old score in place.
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void MergeFrom(pb::CodedInputStream input) {
      uint tag;
      while ((tag = input.ReadTag()) != 0) {
        switch(tag) {
          // Tags this class does not handle are skipped, not rejected.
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
            Score = input.ReadInt32();
            break;
          }
        }
      }
    }

  }

}

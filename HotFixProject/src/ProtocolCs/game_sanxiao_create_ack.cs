/*
 * Reply to the create request: a result code and a game type, both varint scalars. The usual rule
 * holds, so a zero value is never written. An absent field therefore reads back as 0.
 */
using pb = global::Google.Protobuf;
using pbc = global::Google.Protobuf.Collections;
using pbr = global::Google.Protobuf.Reflection;
using scg = global::System.Collections.Generic;
namespace ProtocolCs {

  /// <summary>
  /// 创建子游戏应答
  /// 149
  /// </summary>
  public sealed class game_sanxiao_create_ack : pb::IMessage {
    private static readonly pb::MessageParser<game_sanxiao_create_ack> _parser = new pb::MessageParser<game_sanxiao_create_ack>(() => new game_sanxiao_create_ack());
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public static pb::MessageParser<game_sanxiao_create_ack> Parser { get { return _parser; } }

    /// <summary>
    /// 创建结果， 0表示成功，其他表示错误码
    /// </summary>
    public const int RetCodeFieldNumber = 1;
    private int retCode_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int RetCode {
      get { return retCode_; }
      set {
        retCode_ = value;
      }
    }

    /// <summary>
    /// 子游戏类型
    /// </summary>
    public const int GameSanxiaoTypeFieldNumber = 2;
    private int gameSanxiaoType_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int GameSanxiaoType {
      get { return gameSanxiaoType_; }
      set {
        gameSanxiaoType_ = value;
      }
    }

    /// <summary>
    /// Example: RetCode = 0 and GameSanxiaoType = 3 write only the bytes 16, 3, two bytes in all.
    /// RetCode = 5 with the same type writes 8, 5, 16, 3.
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void WriteTo(pb::CodedOutputStream output) {
      if (RetCode != 0) {
        output.WriteRawTag(8);
        output.WriteInt32(RetCode);
      }
      if (GameSanxiaoType != 0) {
        output.WriteRawTag(16);
        output.WriteInt32(GameSanxiaoType);
      }
    }

    /// <summary>
    /// Must skip the same zero fields as WriteTo. An ack with both fields at zero has size 0.
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int CalculateSize() {
      int size = 0;
      if (RetCode != 0) {
        size += 1 + pb::CodedOutputStream.ComputeInt32Size(RetCode);
      }
      if (GameSanxiaoType != 0) {
        size += 1 + pb::CodedOutputStream.ComputeInt32Size(GameSanxiaoType);
      }
      return size;
    }

    /// <summary>
    /// An empty or truncated-to-nothing input leaves RetCode at 0 on a new instance. That is the
    /// same as the success value, so a missing field cannot be told apart from success.
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void MergeFrom(pb::CodedInputStream input) {
      uint tag;
      while ((tag = input.ReadTag()) != 0) {
        switch(tag) {
          default:
            // Skips tags this class does not handle.
            input.SkipLastField();
            break;
          case 8: {
            RetCode = input.ReadInt32();
            break;
          }
          case 16: {
            GameSanxiaoType = input.ReadInt32();
            break;
          }
        }
      }
    }

  }

}

/*
 * Request message that asks the server to create a matching-game session. Its only content is a
 * nested mode message in field 1, written with a length prefix. It is read back by merging into
 * any existing mode object.
 */
using pb = global::Google.Protobuf;
using pbc = global::Google.Protobuf.Collections;
using pbr = global::Google.Protobuf.Reflection;
using scg = global::System.Collections.Generic;
namespace ProtocolCs {

  /// <summary>
  /// 创建附加场请求
  /// 148
  /// </summary>
  public sealed class game_sanxiao_create_req : pb::IMessage {
    private static readonly pb::MessageParser<game_sanxiao_create_req> _parser = new pb::MessageParser<game_sanxiao_create_req>(() => new game_sanxiao_create_req());
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public static pb::MessageParser<game_sanxiao_create_req> Parser { get { return _parser; } }

    /// <summary>
    /// 子游戏模式信息
    /// </summary>
    public const int GameModeFieldNumber = 1;
    private game_mode_sanxiao gameMode_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public game_mode_sanxiao GameMode {
      get { return gameMode_; }
      set {
        gameMode_ = value;
      }
    }

    /// <summary>
    /// When GameMode is null nothing is written, so the request encodes to zero bytes and decodes
    /// with GameMode still null.
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void WriteTo(pb::CodedOutputStream output) {
      if (gameMode_ != null) {
        output.WriteRawTag(10);
        output.WriteMessage(GameMode);
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int CalculateSize() {
      int size = 0;
      // One tag byte, plus the nested message's length prefix and body as counted by
      // ComputeMessageSize.
      if (gameMode_ != null) {
        size += 1 + pb::CodedOutputStream.ComputeMessageSize(GameMode);
      }
      return size;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void MergeFrom(pb::CodedInputStream input) {
      uint tag;
      while ((tag = input.ReadTag()) != 0) {
        switch(tag) {
          default:
            input.SkipLastField();
            break;
          // Tag 10 is field 1 with wire type 2. An existing mode object is reused and merged into,
          // not replaced.
          case 10: {
            if (gameMode_ == null) {
              gameMode_ = new game_mode_sanxiao();
            }
            input.ReadMessage(gameMode_);
            break;
          }
        }
      }
    }

  }

}

/*
 * Defines the version-check exchange. check_update_req carries a client version string, a list of
 * resource entries, and platform and app numbers. check_update_ack answers with a result code, two
 * key strings and an optional game_update_info. game_update_info carries client and server version
 * strings, two update flags and its own list of entries. res_update_info is the entry type used by
 * both lists and holds ResName, ResVersion and ResUrl. Each type writes protobuf bytes in WriteTo,
 * predicts their count in CalculateSize and decodes them in MergeFrom. Nested entries are written
 * with a length prefix, so each entry's size is computed before its bytes.
 */
#pragma warning disable 1591, 0612, 3021
#region Designer generated code

using pb = global::Google.Protobuf;
using pbc = global::Google.Protobuf.Collections;
using pbr = global::Google.Protobuf.Reflection;
using scg = global::System.Collections.Generic;
namespace ProtocolCs {

  /// <summary>
  /// 客户端需要更新的资源
  /// </summary>
  public sealed class res_update_info : pb::IMessage {

    private static readonly pb::MessageParser<res_update_info> _parser = new pb::MessageParser<res_update_info>(() => new res_update_info());
    public static pb::MessageParser<res_update_info> Parser { get { return _parser; } }

    public const int ResNameFieldNumber = 1;
    private string resName_ = "";
    public string ResName {
      get { return resName_; }
      set {
        // Setters reject null. An empty string is treated as unset because WriteTo omits it, and a
        // reader then sees "" again.
        resName_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
      }
    }

    public const int ResVersionFieldNumber = 2;
    private int resVersion_;
    public int ResVersion {
      get { return resVersion_; }
      set {
        resVersion_ = value;
      }
    }

    public const int ResUrlFieldNumber = 3;
    private string resUrl_ = "";
    public string ResUrl {
      get { return resUrl_; }
      set {
        resUrl_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
      }
    }

    public void WriteTo(pb::CodedOutputStream output) {
      if (ResName.Length != 0) {
        output.WriteRawTag(10);
        output.WriteString(ResName);
      }
      if (ResVersion != 0) {
        // Tag 16 is field 2 times 8 plus wire type 0 (varint).
        output.WriteRawTag(16);
        output.WriteInt32(ResVersion);
      }
      if (ResUrl.Length != 0) {
        output.WriteRawTag(26);
        output.WriteString(ResUrl);
      }
    }

    public int CalculateSize() {
      int size = 0;
      if (ResName.Length != 0) {
        size += 1 + pb::CodedOutputStream.ComputeStringSize(ResName);
      }
      if (ResVersion != 0) {
        // A ResVersion of 300 needs a two-byte varint, so this adds 3. Any negative value takes 10
        // bytes and adds 11.
        size += 1 + pb::CodedOutputStream.ComputeInt32Size(ResVersion);
      }
      if (ResUrl.Length != 0) {
        size += 1 + pb::CodedOutputStream.ComputeStringSize(ResUrl);
      }
      return size;
    }

    public void MergeFrom(pb::CodedInputStream input) {
      uint tag;
      while ((tag = input.ReadTag()) != 0) {
      switch(tag) {
          default:
            // Unknown fields are skipped, so input that carries extra fields still decodes.
            input.SkipLastField();
            break;
          case 10: {
            ResName = input.ReadString();
            break;
          }
          case 16: {
            ResVersion = input.ReadInt32();
            break;
          }
          case 26: {
            ResUrl = input.ReadString();
            break;
          }
        }
      }
    }
  }

  /// <summary>
  /// 服务器返回的更新信息
  /// </summary>
  public sealed class game_update_info : pb::IMessage {

    private static readonly pb::MessageParser<game_update_info> _parser = new pb::MessageParser<game_update_info>(() => new game_update_info());
    public static pb::MessageParser<game_update_info> Parser { get { return _parser; } }

    public const int ClientVersionCurrFieldNumber = 1;
    private string clientVersionCurr_ = "";
    public string ClientVersionCurr {
      get { return clientVersionCurr_; }
      set {
        clientVersionCurr_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
      }
    }

    public const int ServerVersionCurrFieldNumber = 2;
    private string serverVersionCurr_ = "";
    public string ServerVersionCurr {
      get { return serverVersionCurr_; }
      set {
        serverVersionCurr_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
      }
    }

    public const int NeedUpdateFieldNumber = 3;
    private bool needUpdate_;
    public bool NeedUpdate {
      get { return needUpdate_; }
      set {
        needUpdate_ = value;
      }
    }

    public const int ForceUpdateFieldNumber = 4;
    private bool forceUpdate_;
    public bool ForceUpdate {
      get { return forceUpdate_; }
      set {
        forceUpdate_ = value;
      }
    }

    public const int ResUpdListFieldNumber = 5;
    /// <summary>
    /// Tag 42 is field 5 times 8 plus 2. Each list element is written as its own tag, then a length
    /// prefix, then the element's bytes.
    /// </summary>
    private static readonly pb::FieldCodec<global::ProtocolCs.res_update_info> _repeated_resUpdList_codec
        = pb::FieldCodec.ForMessage(42, global::ProtocolCs.res_update_info.Parser);
    /// <summary>
    /// The list is readonly and has no setter. It starts empty rather than null, and callers add to
    /// or clear the existing instance.
    /// </summary>
    private readonly pbc::RepeatedField<global::ProtocolCs.res_update_info> resUpdList_ = new pbc::RepeatedField<global::ProtocolCs.res_update_info>();
    public pbc::RepeatedField<global::ProtocolCs.res_update_info> ResUpdList {
      get { return resUpdList_; }
    }

    public void WriteTo(pb::CodedOutputStream output) {
      if (ClientVersionCurr.Length != 0) {
        output.WriteRawTag(10);
        output.WriteString(ClientVersionCurr);
      }
      if (ServerVersionCurr.Length != 0) {
        output.WriteRawTag(18);
        output.WriteString(ServerVersionCurr);
      }
      // False is the default and is omitted. A reader that sees no tag 24 keeps false.
      if (NeedUpdate != false) {
        output.WriteRawTag(24);
        output.WriteBool(NeedUpdate);
      }
      if (ForceUpdate != false) {
        output.WriteRawTag(32);
        output.WriteBool(ForceUpdate);
      }
      resUpdList_.WriteTo(output, _repeated_resUpdList_codec);
    }

    public int CalculateSize() {
      int size = 0;
      if (ClientVersionCurr.Length != 0) {
        size += 1 + pb::CodedOutputStream.ComputeStringSize(ClientVersionCurr);
      }
      if (ServerVersionCurr.Length != 0) {
        size += 1 + pb::CodedOutputStream.ComputeStringSize(ServerVersionCurr);
      }
      if (NeedUpdate != false) {
        // One tag byte plus one byte for the encoded bool.
        size += 1 + 1;
      }
      if (ForceUpdate != false) {
        size += 1 + 1;
      }
      // For each element, this sums a one-byte tag, a length prefix and the element's own size,
      // and an empty list adds 0. Example: an entry with ResName "ab" and ResVersion 1 has an
      // inner size of (1+1+2)+(1+1)=6, so the list adds 1+1+6=8.
      size += resUpdList_.CalculateSize(_repeated_resUpdList_codec);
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
            ClientVersionCurr = input.ReadString();
            break;
          }
          case 18: {
            ServerVersionCurr = input.ReadString();
            break;
          }
          case 24: {
            NeedUpdate = input.ReadBool();
            break;
          }
          case 32: {
            ForceUpdate = input.ReadBool();
            break;
          }
          case 42: {
            // Each tag 42 appends one entry. Merging into an instance that already has entries
            // adds to them and does not replace them.
            resUpdList_.AddEntriesFrom(input, _repeated_resUpdList_codec);
            break;
          }
        }
      }
    }
  }

  /// <summary>
  /// 客户端发送的更新请求
  /// </summary>
  public sealed class check_update_req : pb::IMessage {

    private static readonly pb::MessageParser<check_update_req> _parser = new pb::MessageParser<check_update_req>(() => new check_update_req());
    public static pb::MessageParser<check_update_req> Parser { get { return _parser; } }

    public const int ClientVersionCurrFieldNumber = 1;
    private string clientVersionCurr_ = "";
    public string ClientVersionCurr {
      get { return clientVersionCurr_; }
      set {
        clientVersionCurr_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
      }
    }

    public const int ResLocalInfoListFieldNumber = 2;
    private static readonly pb::FieldCodec<global::ProtocolCs.res_update_info> _repeated_resLocalInfoList_codec
        = pb::FieldCodec.ForMessage(18, global::ProtocolCs.res_update_info.Parser);
    private readonly pbc::RepeatedField<global::ProtocolCs.res_update_info> resLocalInfoList_ = new pbc::RepeatedField<global::ProtocolCs.res_update_info>();
    public pbc::RepeatedField<global::ProtocolCs.res_update_info> ResLocalInfoList {
      get { return resLocalInfoList_; }
    }

    public const int PlatformCurrFieldNumber = 3;
    private int platformCurr_;
    public int PlatformCurr {
      get { return platformCurr_; }
      set {
        platformCurr_ = value;
      }
    }

    public const int AppIdCurrFieldNumber = 4;
    private int appIdCurr_;
    public int AppIdCurr {
      get { return appIdCurr_; }
      set {
        appIdCurr_ = value;
      }
    }

    public void WriteTo(pb::CodedOutputStream output) {
      if (ClientVersionCurr.Length != 0) {
        output.WriteRawTag(10);
        output.WriteString(ClientVersionCurr);
      }
      // Fields are written in field-number order, so the list sits between the version string and
      // the platform number.
      resLocalInfoList_.WriteTo(output, _repeated_resLocalInfoList_codec);
      if (PlatformCurr != 0) {
        output.WriteRawTag(24);
        output.WriteInt32(PlatformCurr);
      }
      if (AppIdCurr != 0) {
        output.WriteRawTag(32);
        output.WriteInt32(AppIdCurr);
      }
    }

    public int CalculateSize() {
      int size = 0;
      if (ClientVersionCurr.Length != 0) {
        size += 1 + pb::CodedOutputStream.ComputeStringSize(ClientVersionCurr);
      }
      size += resLocalInfoList_.CalculateSize(_repeated_resLocalInfoList_codec);
      if (PlatformCurr != 0) {
        size += 1 + pb::CodedOutputStream.ComputeInt32Size(PlatformCurr);
      }
      if (AppIdCurr != 0) {
        size += 1 + pb::CodedOutputStream.ComputeInt32Size(AppIdCurr);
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
            ClientVersionCurr = input.ReadString();
            break;
          }
          case 18: {
            // Appends one entry for each tag 18 met in the input.
            resLocalInfoList_.AddEntriesFrom(input, _repeated_resLocalInfoList_codec);
            break;
          }
          case 24: {
            PlatformCurr = input.ReadInt32();
            break;
          }
          case 32: {
            AppIdCurr = input.ReadInt32();
            break;
          }
        }
      }
    }
  }

  /// <summary>
  /// 服务器下发的更新返回
  /// </summary>
  public sealed class check_update_ack : pb::IMessage {

    private static readonly pb::MessageParser<check_update_ack> _parser = new pb::MessageParser<check_update_ack>(() => new check_update_ack());
    public static pb::MessageParser<check_update_ack> Parser { get { return _parser; } }

    public const int RetCodeFieldNumber = 1;
    private int retCode_;
    public int RetCode {
      get { return retCode_; }
      set {
        retCode_ = value;
      }
    }

    public const int AppKeyWeixinFieldNumber = 2;
    private string appKeyWeixin_ = "";
    public string AppKeyWeixin {
      get { return appKeyWeixin_; }
      set {
        appKeyWeixin_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
      }
    }

    public const int AppSecretWeixinFieldNumber = 3;
    private string appSecretWeixin_ = "";
    public string AppSecretWeixin {
      get { return appSecretWeixin_; }
      set {
        appSecretWeixin_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
      }
    }

    public const int UpdateInfoFieldNumber = 4;
    /// <summary>
    /// Unlike the scalar fields, this message field can be null, and null means absent.
    /// </summary>
    private global::ProtocolCs.game_update_info updateInfo_;
    public global::ProtocolCs.game_update_info UpdateInfo {
      get { return updateInfo_; }
      set {
        updateInfo_ = value;
      }
    }

    public void WriteTo(pb::CodedOutputStream output) {
      if (RetCode != 0) {
        output.WriteRawTag(8);
        output.WriteInt32(RetCode);
      }
      if (AppKeyWeixin.Length != 0) {
        output.WriteRawTag(18);
        output.WriteString(AppKeyWeixin);
      }
      if (AppSecretWeixin.Length != 0) {
        output.WriteRawTag(26);
        output.WriteString(AppSecretWeixin);
      }
      // Only the null check decides whether to write. A game_update_info with all default fields
      // is still written, as tag 34 and a zero length, for 2 bytes.
      if (updateInfo_ != null) {
        output.WriteRawTag(34);
        output.WriteMessage(UpdateInfo);
      }
    }

    public int CalculateSize() {
      int size = 0;
      if (RetCode != 0) {
        size += 1 + pb::CodedOutputStream.ComputeInt32Size(RetCode);
      }
      if (AppKeyWeixin.Length != 0) {
        size += 1 + pb::CodedOutputStream.ComputeStringSize(AppKeyWeixin);
      }
      if (AppSecretWeixin.Length != 0) {
        size += 1 + pb::CodedOutputStream.ComputeStringSize(AppSecretWeixin);
      }
      if (updateInfo_ != null) {
        // The message size counts the inner CalculateSize plus its length prefix. An empty
        // game_update_info gives 1 + (1 + 0) = 2.
        size += 1 + pb::CodedOutputStream.ComputeMessageSize(UpdateInfo);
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
          case 18: {
            AppKeyWeixin = input.ReadString();
            break;
          }
          case 26: {
            AppSecretWeixin = input.ReadString();
            break;
          }
          case 34: {
            // A repeated tag 34 merges into the existing instance instead of replacing it. Later
            // scalars overwrite earlier ones, and later list entries are appended.
            if (updateInfo_ == null) {
              updateInfo_ = new global::ProtocolCs.game_update_info();
            }
            input.ReadMessage(updateInfo_);
            break;
          }
        }
      }
    }
  }
}

#endregion Designer generated code

/*
 * Holds a login request and converts it to and from protobuf bytes. The request carries an
 * unsigned 64-bit AvatarId, a Gender code, the NickName, HeadUrl, PhoneNum, OpenId and UniqueId
 * strings, a LoginType code, an AutoLogin flag, and the client version string with platform and
 * app numbers. WriteTo emits only fields that differ from their defaults, in field order 1 to 12.
 * CalculateSize predicts the same byte count so a buffer can be sized first. MergeFrom reads tags
 * until the input ends, skips unknown ones and lets a repeated field overwrite an earlier value.
 */
#pragma warning disable 1591, 0612, 3021
#region Designer generated code

using pb = global::Google.Protobuf;
using pbc = global::Google.Protobuf.Collections;
using pbr = global::Google.Protobuf.Reflection;
using scg = global::System.Collections.Generic;
namespace ProtocolCs {

  /// <summary>
  /// 客户端发起的请求
  /// </summary>
  public sealed class login_req : pb::IMessage {

    private static readonly pb::MessageParser<login_req> _parser = new pb::MessageParser<login_req>(() => new login_req());
    public static pb::MessageParser<login_req> Parser { get { return _parser; } }

    public const int AvatarIdFieldNumber = 1;
    /// <summary>
    /// Unsigned, written as a varint of 1 to 10 bytes. A value of 0 is never written, so a reader
    /// cannot tell it from an absent field.
    /// </summary>
    private ulong avatarId_;
    public ulong AvatarId {
      get { return avatarId_; }
      set {
        avatarId_ = value;
      }
    }

    public const int GenderFieldNumber = 2;
    private int gender_;
    public int Gender {
      get { return gender_; }
      set {
        gender_ = value;
      }
    }

    public const int NickNameFieldNumber = 3;
    private string nickName_ = "";
    public string NickName {
      get { return nickName_; }
      set {
        nickName_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
      }
    }

    public const int HeadUrlFieldNumber = 4;
    private string headUrl_ = "";
    public string HeadUrl {
      get { return headUrl_; }
      set {
        headUrl_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
      }
    }

    public const int PhoneNumFieldNumber = 5;
    private string phoneNum_ = "";
    public string PhoneNum {
      get { return phoneNum_; }
      set {
        phoneNum_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
      }
    }

    public const int OpenIdFieldNumber = 6;
    private string openId_ = "";
    public string OpenId {
      get { return openId_; }
      set {
        openId_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
      }
    }

    public const int UniqueIdFieldNumber = 7;
    private string uniqueId_ = "";
    public string UniqueId {
      get { return uniqueId_; }
      set {
        uniqueId_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
      }
    }

    public const int LoginTypeFieldNumber = 8;
    private int loginType_;
    public int LoginType {
      get { return loginType_; }
      set {
        loginType_ = value;
      }
    }

    public const int AutoLoginFieldNumber = 9;
    private bool autoLogin_;
    public bool AutoLogin {
      get { return autoLogin_; }
      set {
        autoLogin_ = value;
      }
    }

    public const int ClientVersionCurrFieldNumber = 10;
    private string clientVersionCurr_ = "";
    public string ClientVersionCurr {
      get { return clientVersionCurr_; }
      set {
        clientVersionCurr_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
      }
    }

    public const int PlatformCurrFieldNumber = 11;
    private int platformCurr_;
    public int PlatformCurr {
      get { return platformCurr_; }
      set {
        platformCurr_ = value;
      }
    }

    public const int AppIdCurrFieldNumber = 12;
    private int appIdCurr_;
    public int AppIdCurr {
      get { return appIdCurr_; }
      set {
        appIdCurr_ = value;
      }
    }

    public void WriteTo(pb::CodedOutputStream output) {
      if (AvatarId != 0UL) {
        // Tag 8 is field 1 times 8 plus wire type 0 (varint).
        output.WriteRawTag(8);
        output.WriteUInt64(AvatarId);
      }
      if (Gender != 0) {
        output.WriteRawTag(16);
        output.WriteInt32(Gender);
      }
      if (NickName.Length != 0) {
        // String fields 3 to 7 use tags 26, 34, 42, 50 and 58, each the field number times 8 plus
        // 2.
        output.WriteRawTag(26);
        output.WriteString(NickName);
      }
      if (HeadUrl.Length != 0) {
        output.WriteRawTag(34);
        output.WriteString(HeadUrl);
      }
      if (PhoneNum.Length != 0) {
        output.WriteRawTag(42);
        output.WriteString(PhoneNum);
      }
      if (OpenId.Length != 0) {
        output.WriteRawTag(50);
        output.WriteString(OpenId);
      }
      if (UniqueId.Length != 0) {
        output.WriteRawTag(58);
        output.WriteString(UniqueId);
      }
      if (LoginType != 0) {
        // Tags 64, 72, 88 and 96 are fields 8, 9, 11 and 12 with varint type. Tag 82 is field 10
        // as length-delimited (10*8+2).
        output.WriteRawTag(64);
        output.WriteInt32(LoginType);
      }
      if (AutoLogin != false) {
        output.WriteRawTag(72);
        output.WriteBool(AutoLogin);
      }
      if (ClientVersionCurr.Length != 0) {
        output.WriteRawTag(82);
        output.WriteString(ClientVersionCurr);
      }
      if (PlatformCurr != 0) {
        output.WriteRawTag(88);
        output.WriteInt32(PlatformCurr);
      }
      if (AppIdCurr != 0) {
        output.WriteRawTag(96);
        output.WriteInt32(AppIdCurr);
      }
    }

    public int CalculateSize() {
      int size = 0;
      if (AvatarId != 0UL) {
        // An AvatarId of 1000 needs two varint bytes, so this adds 3. Values of 2^63 or more need
        // all 10 bytes.
        size += 1 + pb::CodedOutputStream.ComputeUInt64Size(AvatarId);
      }
      if (Gender != 0) {
        // A negative int32 here is sign-extended to 10 varint bytes, so it adds 11 in total. The
        // same holds for LoginType, PlatformCurr and AppIdCurr.
        size += 1 + pb::CodedOutputStream.ComputeInt32Size(Gender);
      }
      if (NickName.Length != 0) {
        size += 1 + pb::CodedOutputStream.ComputeStringSize(NickName);
      }
      if (HeadUrl.Length != 0) {
        size += 1 + pb::CodedOutputStream.ComputeStringSize(HeadUrl);
      }
      if (PhoneNum.Length != 0) {
        size += 1 + pb::CodedOutputStream.ComputeStringSize(PhoneNum);
      }
      if (OpenId.Length != 0) {
        size += 1 + pb::CodedOutputStream.ComputeStringSize(OpenId);
      }
      if (UniqueId.Length != 0) {
        size += 1 + pb::CodedOutputStream.ComputeStringSize(UniqueId);
      }
      if (LoginType != 0) {
        size += 1 + pb::CodedOutputStream.ComputeInt32Size(LoginType);
      }
      if (AutoLogin != false) {
        // A true AutoLogin costs one tag byte and a one-byte value.
        size += 1 + 1;
      }
      if (ClientVersionCurr.Length != 0) {
        size += 1 + pb::CodedOutputStream.ComputeStringSize(ClientVersionCurr);
      }
      if (PlatformCurr != 0) {
        size += 1 + pb::CodedOutputStream.ComputeInt32Size(PlatformCurr);
      }
      if (AppIdCurr != 0) {
        size += 1 + pb::CodedOutputStream.ComputeInt32Size(AppIdCurr);
      }
      // The result must equal the bytes WriteTo produces, so a change to the conditions in one
      // method needs the same change in the other.
      return size;
    }

    public void MergeFrom(pb::CodedInputStream input) {
      uint tag;
      while ((tag = input.ReadTag()) != 0) {
      switch(tag) {
          default:
            // Unknown tags are skipped. Each known tag fits in one byte because every field number
            // here is below 16.
            input.SkipLastField();
            break;
          case 8: {
            AvatarId = input.ReadUInt64();
            break;
          }
          case 16: {
            Gender = input.ReadInt32();
            break;
          }
          case 26: {
            NickName = input.ReadString();
            break;
          }
          case 34: {
            HeadUrl = input.ReadString();
            break;
          }
          case 42: {
            PhoneNum = input.ReadString();
            break;
          }
          case 50: {
            OpenId = input.ReadString();
            break;
          }
          case 58: {
            UniqueId = input.ReadString();
            break;
          }
          case 64: {
            LoginType = input.ReadInt32();
            break;
          }
          case 72: {
            // ReadBool takes any nonzero varint as true.
            AutoLogin = input.ReadBool();
            break;
          }
          case 82: {
            ClientVersionCurr = input.ReadString();
            break;
          }
          case 88: {
            PlatformCurr = input.ReadInt32();
            break;
          }
          case 96: {
            AppIdCurr = input.ReadInt32();
            break;
          }
        }
      }
    }
  }
}

#endregion Designer generated code

/*
 * Protocol Buffers message classes for a player's base profile and money balance. Each class keeps
 * one private field per protobuf field behind a property, plus a static parser and three methods.
 * WriteTo emits the non-default fields in field-number order, CalculateSize predicts the byte
 * count of that same output, and MergeFrom reads tags until the end of input and assigns the
 * matching fields. Fields at their default value, 0 or an empty string, are neither written nor
 * counted, so they read back as defaults.
 */
#pragma warning disable 1591, 0612, 3021
#region Designer generated code

using pb = global::Google.Protobuf;
using pbc = global::Google.Protobuf.Collections;
using pbr = global::Google.Protobuf.Reflection;
using scg = global::System.Collections.Generic;
namespace ProtocolCs {
#region Messages
/// <summary>
/// Base profile; gender, platform and app id travel as plain ints, with no range check against the
/// enums here.
/// </summary>
public sealed class avatar_info_base : pb::IMessage {
  /// <summary>
  /// Shared parser that creates an empty instance and merges the input into it.
  /// </summary>
  private static readonly pb::MessageParser<avatar_info_base> _parser = new pb::MessageParser<avatar_info_base>(() => new avatar_info_base());
  public static pb::MessageParser<avatar_info_base> Parser { get { return _parser; } }

  /// <summary>
  /// Wire tag = field number × 8 + wire type, so field 1 (varint, type 0) gives 8, field 3 (string,
  /// type 2) gives 26, and field 8 gives 64.
  /// </summary>
  public const int AvatarIdFieldNumber = 1;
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
      // String setters reject null with ArgumentNullException, and the fields start as empty
      // strings, so the Length checks below always have a string to test.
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

  public const int PlatformCurrFieldNumber = 8;
  private int platformCurr_;
  public int PlatformCurr {
    get { return platformCurr_; }
    set {
      platformCurr_ = value;
    }
  }

  public const int AppIdCurrFieldNumber = 9;
  private int appIdCurr_;
  public int AppIdCurr {
    get { return appIdCurr_; }
    set {
      appIdCurr_ = value;
    }
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public void WriteTo(pb::CodedOutputStream output) {
    // Zero values are skipped, so a reader cannot tell an explicit 0 from an absent field.
    if (AvatarId != 0UL) {
      output.WriteRawTag(8);
      output.WriteUInt64(AvatarId);
    }
    if (Gender != 0) {
      output.WriteRawTag(16);
      // Int32 is written as a varint; a negative value costs ten bytes.
      output.WriteInt32(Gender);
    }
    if (NickName.Length != 0) {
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
    if (PlatformCurr != 0) {
      output.WriteRawTag(64);
      output.WriteInt32(PlatformCurr);
    }
    if (AppIdCurr != 0) {
      output.WriteRawTag(72);
      output.WriteInt32(AppIdCurr);
    }
  }

  /// <summary>
  /// Each tag costs one byte because every field number here is below 16. The rest is the value's
  /// varint or length-prefixed size; for example, a 5-byte nickname adds 1 + 1 + 5 = 7.
  /// </summary>
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public int CalculateSize() {
    int size = 0;
    if (AvatarId != 0UL) {
      size += 1 + pb::CodedOutputStream.ComputeUInt64Size(AvatarId);
    }
    if (Gender != 0) {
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
    if (PlatformCurr != 0) {
      size += 1 + pb::CodedOutputStream.ComputeInt32Size(PlatformCurr);
    }
    if (AppIdCurr != 0) {
      size += 1 + pb::CodedOutputStream.ComputeInt32Size(AppIdCurr);
    }
    return size;
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public void MergeFrom(pb::CodedInputStream input) {
    uint tag;
    // ReadTag returns 0 at the end of input, which ends the loop; a field that appears twice keeps
    // its last value.
    while ((tag = input.ReadTag()) != 0) {
    switch(tag) {
        // Tags this class does not define are skipped rather than rejected, so the message still
        // parses.
        default:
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
          PlatformCurr = input.ReadInt32();
          break;
        }
        case 72: {
          AppIdCurr = input.ReadInt32();
          break;
        }
      }
    }
  }

}

/// <summary>
/// Diamond and gold balances as signed 64-bit varints, tags 8 and 16 for fields 1 and 2.
/// </summary>
public sealed class avatar_info_money : pb::IMessage {
  private static readonly pb::MessageParser<avatar_info_money> _parser = new pb::MessageParser<avatar_info_money>(() => new avatar_info_money());
  public static pb::MessageParser<avatar_info_money> Parser { get { return _parser; } }

  public const int DiamondFieldNumber = 1;
  private long diamond_;
  public long Diamond {
    get { return diamond_; }
    set {
      diamond_ = value;
    }
  }

  public const int GoldFieldNumber = 2;
  private long gold_;
  public long Gold {
    get { return gold_; }
    set {
      gold_ = value;
    }
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public void WriteTo(pb::CodedOutputStream output) {
    // Same zero-skipping rule: an account with 0 gold sends no Gold field, and MergeFrom leaves
    // Gold at 0.
    if (Diamond != 0L) {
      output.WriteRawTag(8);
      output.WriteInt64(Diamond);
    }
    if (Gold != 0L) {
      output.WriteRawTag(16);
      output.WriteInt64(Gold);
    }
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public int CalculateSize() {
    int size = 0;
    if (Diamond != 0L) {
      size += 1 + pb::CodedOutputStream.ComputeInt64Size(Diamond);
    }
    if (Gold != 0L) {
      size += 1 + pb::CodedOutputStream.ComputeInt64Size(Gold);
    }
    return size;
  }

  /// <summary>
  /// Merges into the current values, so parsing into a reused instance keeps any balance the input
  /// does not mention.
  /// </summary>
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public void MergeFrom(pb::CodedInputStream input) {
    uint tag;
    while ((tag = input.ReadTag()) != 0) {
    switch(tag) {
        default:
          input.SkipLastField();
          break;
        case 8: {
          Diamond = input.ReadInt64();
          break;
        }
        case 16: {
          Gold = input.ReadInt64();
          break;
        }
      }
    }
  }

}

#endregion
}

#endregion Designer generated code

/*
 * Encodes and decodes the protocol-buffer wire format for the match-three action reply, the
 * game-info and result notices, and the real-name identity messages. It also declares the enums
 * whose numbers these messages and the server share. Each message class pairs a static Parser with
 * three methods that must stay in step: CalculateSize predicts the bytes WriteTo will emit, and
 * MergeFrom reads them back by switching on the same tag values. Scalars equal to zero, empty
 * strings and nested messages left null are never written, so a reader sees them as their
 * defaults. Nested messages and repeated lists are read by merging into the existing instance
 * rather than replacing it.
 */
using pb = global::Google.Protobuf;
using pbc = global::Google.Protobuf.Collections;

namespace ProtocolCs {

  /// <summary>
  /// Reply to a match-three action request holding a return code and the action data; with RetCode
  /// 0 and ActionInfo null, CalculateSize returns 0 and WriteTo writes nothing.
  /// </summary>
  public sealed class game_sanxiao_action_ack : pb::IMessage {
    /// <summary>
    /// The factory lambda supplies a new empty instance for the parser to fill, so parsed messages
    /// do not share field storage through it.
    /// </summary>
    private static readonly pb::MessageParser<game_sanxiao_action_ack> _parser = new pb::MessageParser<game_sanxiao_action_ack>(() => new game_sanxiao_action_ack());
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public static pb::MessageParser<game_sanxiao_action_ack> Parser { get { return _parser; } }

    /// <summary>Field number for the "ret_code" field.</summary>
    public const int RetCodeFieldNumber = 1;
    /// <summary>
    /// Kept as a plain int, not the RetCode enum; inside this class the name RetCode resolves to
    /// this property, so code outside compares with a cast, e.g. ack.RetCode ==
    /// (int)ProtocolCs.RetCode.RetOk.
    /// </summary>
    private int retCode_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int RetCode {
      get { return retCode_; }
      set {
        retCode_ = value;
      }
    }

    /// <summary>Field number for the "action_info" field.</summary>
    public const int ActionInfoFieldNumber = 2;
    /// <summary>
    /// Stays null until assigned or until a field-2 entry is read, so callers must check it before
    /// reading its members.
    /// </summary>
    private global::ProtocolCs.sanxiao_action_info actionInfo_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public global::ProtocolCs.sanxiao_action_info ActionInfo {
      get { return actionInfo_; }
      set {
        actionInfo_ = value;
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void WriteTo(pb::CodedOutputStream output) {
      // A zero value is not written, so a reader that finds no field 1 leaves RetCode at 0, which
      // reads the same as RetOk being sent.
      if (RetCode != 0) {
        // A tag byte is (field number << 3) | wire type; field 1 with varint type 0 gives (1 << 3)
        // | 0 = 8, the value MergeFrom matches in case 8.
        output.WriteRawTag(8);
        output.WriteInt32(RetCode);
      }
      if (actionInfo_ != null) {
        // Field 2 with length-delimited type 2 gives (2 << 3) | 2 = 18; WriteMessage emits the
        // nested message's length before its bytes.
        output.WriteRawTag(18);
        output.WriteMessage(ActionInfo);
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int CalculateSize() {
      int size = 0;
      if (RetCode != 0) {
        // Each term is one tag byte, since field numbers below 16 fit in one byte, plus the varint
        // size; a negative int32 is sign-extended to 10 bytes, so RetCode = -1 adds 1 + 10 = 11
        // here.
        size += 1 + pb::CodedOutputStream.ComputeInt32Size(RetCode);
      }
      if (actionInfo_ != null) {
        // ComputeMessageSize counts both the nested length prefix and the nested body, matching
        // what WriteMessage writes.
        size += 1 + pb::CodedOutputStream.ComputeMessageSize(ActionInfo);
      }
      return size;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void MergeFrom(pb::CodedInputStream input) {
      uint tag;
      // ReadTag returns 0 at the end of the input or of the current nested length limit, which
      // ends the loop; fields may arrive in any order, and a repeated scalar overwrites the
      // earlier value.
      while ((tag = input.ReadTag()) != 0) {
      switch(tag) {
          default:
            // Unknown tags are skipped, including a known field number sent with a different wire
            // type, since that yields a different tag value; extra fields from a newer sender
            // therefore do not stop the read.
            input.SkipLastField();
            break;
          case 8: {
            RetCode = input.ReadInt32();
            break;
          }
          case 18: {
            // An existing ActionInfo is reused, so a second field-2 entry, or MergeFrom on an
            // already filled object, merges into it instead of replacing it.
            if (actionInfo_ == null) {
              actionInfo_ = new global::ProtocolCs.sanxiao_action_info();
            }
            input.ReadMessage(actionInfo_);
            break;
          }
        }
      }
    }

  }

  /// <summary>
  /// Game-state notice with optional base info, a list of avatar entries and a position value; when
  /// base_info is absent, BaseInfo stays null after parsing.
  /// </summary>
  public sealed class sanxiao_gameinfo_ntf : pb::IMessage {
    private static readonly pb::MessageParser<sanxiao_gameinfo_ntf> _parser = new pb::MessageParser<sanxiao_gameinfo_ntf>(() => new sanxiao_gameinfo_ntf());
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public static pb::MessageParser<sanxiao_gameinfo_ntf> Parser { get { return _parser; } }

    /// <summary>Field number for the "base_info" field.</summary>
    public const int BaseInfoFieldNumber = 1;
    private global::ProtocolCs.sanxiao_game_base_info baseInfo_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public global::ProtocolCs.sanxiao_game_base_info BaseInfo {
      get { return baseInfo_; }
      set {
        baseInfo_ = value;
      }
    }

    /// <summary>Field number for the "avatar_list" field.</summary>
    public const int AvatarListFieldNumber = 2;
    /// <summary>
    /// The codec is built with tag 18, the same value MergeFrom matches for field 2; each list
    /// element is written as its own tag, length and body.
    /// </summary>
    private static readonly pb::FieldCodec<global::ProtocolCs.sanxiao_avatar_info> _repeated_avatarList_codec
        = pb::FieldCodec.ForMessage(18, global::ProtocolCs.sanxiao_avatar_info.Parser);
    /// <summary>
    /// Readonly and exposed without a setter, so the list is never null; callers change it through
    /// Add, Clear and similar calls on the returned collection.
    /// </summary>
    private readonly pbc::RepeatedField<global::ProtocolCs.sanxiao_avatar_info> avatarList_ = new pbc::RepeatedField<global::ProtocolCs.sanxiao_avatar_info>();
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public pbc::RepeatedField<global::ProtocolCs.sanxiao_avatar_info> AvatarList {
      get { return avatarList_; }
    }

    /// <summary>Field number for the "pos_leave" field.</summary>
    public const int PosLeaveFieldNumber = 3;
    /// <summary>
    /// Written as an int32 varint and omitted when 0, so a received 0 cannot be told apart from an
    /// absent field.
    /// </summary>
    private int posLeave_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int PosLeave {
      get { return posLeave_; }
      set {
        posLeave_ = value;
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void WriteTo(pb::CodedOutputStream output) {
      if (baseInfo_ != null) {
        output.WriteRawTag(10);
        output.WriteMessage(BaseInfo);
      }
      // Writes nothing for an empty list; for three avatars it writes tag 18 three times, each
      // followed by one element's length and body.
      avatarList_.WriteTo(output, _repeated_avatarList_codec);
      if (PosLeave != 0) {
        output.WriteRawTag(24);
        output.WriteInt32(PosLeave);
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int CalculateSize() {
      int size = 0;
      if (baseInfo_ != null) {
        size += 1 + pb::CodedOutputStream.ComputeMessageSize(BaseInfo);
      }
      // Adds the tag, length prefix and body of every element, or 0 when the list is empty.
      size += avatarList_.CalculateSize(_repeated_avatarList_codec);
      if (PosLeave != 0) {
        size += 1 + pb::CodedOutputStream.ComputeInt32Size(PosLeave);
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
          case 10: {
            if (baseInfo_ == null) {
              baseInfo_ = new global::ProtocolCs.sanxiao_game_base_info();
            }
            input.ReadMessage(baseInfo_);
            break;
          }
          case 18: {
            // Appends rather than replaces, so parsing into a reused instance keeps the earlier
            // avatars unless the list is cleared first.
            avatarList_.AddEntriesFrom(input, _repeated_avatarList_codec);
            break;
          }
          case 24: {
            PosLeave = input.ReadInt32();
            break;
          }
        }
      }
    }

  }

  /// <summary>
  /// Per-game result notice with a table id, an end type and a list of score entries; field numbers
  /// 1, 2 and 3 give tags 8, 16 and 26.
  /// </summary>
  public sealed class sanxiao_game_result_ntf : pb::IMessage {
    private static readonly pb::MessageParser<sanxiao_game_result_ntf> _parser = new pb::MessageParser<sanxiao_game_result_ntf>(() => new sanxiao_game_result_ntf());
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public static pb::MessageParser<sanxiao_game_result_ntf> Parser { get { return _parser; } }

    /// <summary>Field number for the "tableid" field.</summary>
    public const int TableidFieldNumber = 1;
    /// <summary>
    /// Unsigned 64-bit id written with WriteUInt64; values of 2^63 or more still encode, taking 10
    /// varint bytes.
    /// </summary>
    private ulong tableid_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public ulong Tableid {
      get { return tableid_; }
      set {
        tableid_ = value;
      }
    }

    /// <summary>Field number for the "game_end_type" field.</summary>
    public const int GameEndTypeFieldNumber = 2;
    /// <summary>
    /// Plain int holding the wire value; inside this class the name GameEndType refers to this
    /// property, so a comparison with the enum of the same name needs
    /// global::ProtocolCs.GameEndType and a cast.
    /// </summary>
    private int gameEndType_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int GameEndType {
      get { return gameEndType_; }
      set {
        gameEndType_ = value;
      }
    }

    /// <summary>Field number for the "score_list" field.</summary>
    public const int ScoreListFieldNumber = 3;
    /// <summary>
    /// Tag 26 is (3 &lt;&lt; 3) | 2, the length-delimited tag for field 3.
    /// </summary>
    private static readonly pb::FieldCodec<global::ProtocolCs.sanxiao_score_result_info> _repeated_scoreList_codec
        = pb::FieldCodec.ForMessage(26, global::ProtocolCs.sanxiao_score_result_info.Parser);
    private readonly pbc::RepeatedField<global::ProtocolCs.sanxiao_score_result_info> scoreList_ = new pbc::RepeatedField<global::ProtocolCs.sanxiao_score_result_info>();
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public pbc::RepeatedField<global::ProtocolCs.sanxiao_score_result_info> ScoreList {
      get { return scoreList_; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void WriteTo(pb::CodedOutputStream output) {
      if (Tableid != 0UL) {
        output.WriteRawTag(8);
        output.WriteUInt64(Tableid);
      }
      if (GameEndType != 0) {
        output.WriteRawTag(16);
        output.WriteInt32(GameEndType);
      }
      scoreList_.WriteTo(output, _repeated_scoreList_codec);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int CalculateSize() {
      int size = 0;
      if (Tableid != 0UL) {
        size += 1 + pb::CodedOutputStream.ComputeUInt64Size(Tableid);
      }
      if (GameEndType != 0) {
        size += 1 + pb::CodedOutputStream.ComputeInt32Size(GameEndType);
      }
      size += scoreList_.CalculateSize(_repeated_scoreList_codec);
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
          case 8: {
            Tableid = input.ReadUInt64();
            break;
          }
          case 16: {
            GameEndType = input.ReadInt32();
            break;
          }
          case 26: {
            scoreList_.AddEntriesFrom(input, _repeated_scoreList_codec);
            break;
          }
        }
      }
    }

  }

  /// <summary>
  /// Settlement notice holding only a table id and the total list; its field numbers jump from 1 to
  /// 3, so a field-2 entry from the wire falls into the default skip branch.
  /// </summary>
  public sealed class sanxiao_game_result_total_ntf : pb::IMessage {
    private static readonly pb::MessageParser<sanxiao_game_result_total_ntf> _parser = new pb::MessageParser<sanxiao_game_result_total_ntf>(() => new sanxiao_game_result_total_ntf());
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public static pb::MessageParser<sanxiao_game_result_total_ntf> Parser { get { return _parser; } }

    /// <summary>Field number for the "tableid" field.</summary>
    public const int TableidFieldNumber = 1;
    private ulong tableid_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public ulong Tableid {
      get { return tableid_; }
      set {
        tableid_ = value;
      }
    }

    /// <summary>Field number for the "total_list" field.</summary>
    public const int TotalListFieldNumber = 3;
    /// <summary>
    /// Tag 26 because total_list is field 3; a codec built with 18 here would write entries that
    /// MergeFrom below never matches.
    /// </summary>
    private static readonly pb::FieldCodec<global::ProtocolCs.sanxiao_result_total_info> _repeated_totalList_codec
        = pb::FieldCodec.ForMessage(26, global::ProtocolCs.sanxiao_result_total_info.Parser);
    private readonly pbc::RepeatedField<global::ProtocolCs.sanxiao_result_total_info> totalList_ = new pbc::RepeatedField<global::ProtocolCs.sanxiao_result_total_info>();
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public pbc::RepeatedField<global::ProtocolCs.sanxiao_result_total_info> TotalList {
      get { return totalList_; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void WriteTo(pb::CodedOutputStream output) {
      if (Tableid != 0UL) {
        output.WriteRawTag(8);
        output.WriteUInt64(Tableid);
      }
      totalList_.WriteTo(output, _repeated_totalList_codec);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int CalculateSize() {
      int size = 0;
      if (Tableid != 0UL) {
        size += 1 + pb::CodedOutputStream.ComputeUInt64Size(Tableid);
      }
      size += totalList_.CalculateSize(_repeated_totalList_codec);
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
          case 8: {
            Tableid = input.ReadUInt64();
            break;
          }
          case 26: {
            totalList_.AddEntriesFrom(input, _repeated_totalList_codec);
            break;
          }
        }
      }
    }

  }

  /// <summary>
  /// Identity data used by both the real-name verify request and the real-name info notice: an
  /// id-card string and an age.
  /// </summary>
  public sealed class avatar_info_realname : pb::IMessage {
    private static readonly pb::MessageParser<avatar_info_realname> _parser = new pb::MessageParser<avatar_info_realname>(() => new avatar_info_realname());
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public static pb::MessageParser<avatar_info_realname> Parser { get { return _parser; } }

    /// <summary>Field number for the "id_card" field.</summary>
    public const int IdCardFieldNumber = 1;
    /// <summary>
    /// Starts as the empty string so that IdCard is never null, and WriteTo and CalculateSize can
    /// read Length without a null check.
    /// </summary>
    private string idCard_ = "";
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public string IdCard {
      get { return idCard_; }
      set {
        // Assigning null throws ArgumentNullException instead of storing it; assign "" to mean no
        // value, which is then left off the wire.
        idCard_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
      }
    }

    /// <summary>Field number for the "age" field.</summary>
    public const int AgeFieldNumber = 2;
    private int age_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int Age {
      get { return age_; }
      set {
        age_ = value;
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void WriteTo(pb::CodedOutputStream output) {
      // An empty string is omitted like a zero scalar; only a non-empty id produces tag 10.
      if (IdCard.Length != 0) {
        output.WriteRawTag(10);
        output.WriteString(IdCard);
      }
      if (Age != 0) {
        output.WriteRawTag(16);
        output.WriteInt32(Age);
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int CalculateSize() {
      int size = 0;
      if (IdCard.Length != 0) {
        // ComputeStringSize covers the UTF-8 byte count and its length prefix, so a 4-character
        // ASCII id adds 1 tag + 1 length + 4 bytes = 6 here.
        size += 1 + pb::CodedOutputStream.ComputeStringSize(IdCard);
      }
      if (Age != 0) {
        size += 1 + pb::CodedOutputStream.ComputeInt32Size(Age);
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
          case 10: {
            IdCard = input.ReadString();
            break;
          }
          case 16: {
            Age = input.ReadInt32();
            break;
          }
        }
      }
    }

  }

  /// <summary>
  /// Notice carrying one avatar's real-name data, keyed by a 64-bit avatar id.
  /// </summary>
  public sealed class avatar_realname_info_ntf : pb::IMessage {
    private static readonly pb::MessageParser<avatar_realname_info_ntf> _parser = new pb::MessageParser<avatar_realname_info_ntf>(() => new avatar_realname_info_ntf());
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public static pb::MessageParser<avatar_realname_info_ntf> Parser { get { return _parser; } }

    /// <summary>Field number for the "avatar_id" field.</summary>
    public const int AvatarIdFieldNumber = 1;
    private ulong avatarId_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public ulong AvatarId {
      get { return avatarId_; }
      set {
        avatarId_ = value;
      }
    }

    /// <summary>Field number for the "realname_info" field.</summary>
    public const int RealnameInfoFieldNumber = 2;
    /// <summary>
    /// Null unless assigned or received; written under field 2 with tag 18.
    /// </summary>
    private global::ProtocolCs.avatar_info_realname realnameInfo_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public global::ProtocolCs.avatar_info_realname RealnameInfo {
      get { return realnameInfo_; }
      set {
        realnameInfo_ = value;
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void WriteTo(pb::CodedOutputStream output) {
      if (AvatarId != 0UL) {
        output.WriteRawTag(8);
        output.WriteUInt64(AvatarId);
      }
      if (realnameInfo_ != null) {
        output.WriteRawTag(18);
        output.WriteMessage(RealnameInfo);
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int CalculateSize() {
      int size = 0;
      if (AvatarId != 0UL) {
        size += 1 + pb::CodedOutputStream.ComputeUInt64Size(AvatarId);
      }
      if (realnameInfo_ != null) {
        size += 1 + pb::CodedOutputStream.ComputeMessageSize(RealnameInfo);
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
          case 8: {
            AvatarId = input.ReadUInt64();
            break;
          }
          case 18: {
            if (realnameInfo_ == null) {
              realnameInfo_ = new global::ProtocolCs.avatar_info_realname();
            }
            input.ReadMessage(realnameInfo_);
            break;
          }
        }
      }
    }

  }

  /// <summary>
  /// Request carrying only the identity data; if RealnameInfo is left null the request encodes to
  /// zero bytes.
  /// </summary>
  public sealed class avatar_realname_verify_req : pb::IMessage {
    private static readonly pb::MessageParser<avatar_realname_verify_req> _parser = new pb::MessageParser<avatar_realname_verify_req>(() => new avatar_realname_verify_req());
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public static pb::MessageParser<avatar_realname_verify_req> Parser { get { return _parser; } }

    /// <summary>Field number for the "realname_info" field.</summary>
    public const int RealnameInfoFieldNumber = 1;
    private global::ProtocolCs.avatar_info_realname realnameInfo_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public global::ProtocolCs.avatar_info_realname RealnameInfo {
      get { return realnameInfo_; }
      set {
        realnameInfo_ = value;
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void WriteTo(pb::CodedOutputStream output) {
      // Tag 10 because the identity data is field 1 in this message, while in
      // avatar_realname_info_ntf the same type is field 2 with tag 18.
      if (realnameInfo_ != null) {
        output.WriteRawTag(10);
        output.WriteMessage(RealnameInfo);
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int CalculateSize() {
      int size = 0;
      if (realnameInfo_ != null) {
        size += 1 + pb::CodedOutputStream.ComputeMessageSize(RealnameInfo);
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
          case 10: {
            if (realnameInfo_ == null) {
              realnameInfo_ = new global::ProtocolCs.avatar_info_realname();
            }
            input.ReadMessage(realnameInfo_);
            break;
          }
        }
      }
    }

  }

  /// <summary>
  /// Reply to the verify request holding only a return code; RetOk (0) encodes to an empty message,
  /// and other values such as RetRealnameInvalidIdcard (300) arrive as plain ints to be cast to the
  /// RetCode enum.
  /// </summary>
  public sealed class avatar_realname_verify_ack : pb::IMessage {
    private static readonly pb::MessageParser<avatar_realname_verify_ack> _parser = new pb::MessageParser<avatar_realname_verify_ack>(() => new avatar_realname_verify_ack());
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public static pb::MessageParser<avatar_realname_verify_ack> Parser { get { return _parser; } }

    /// <summary>Field number for the "ret_code" field.</summary>
    public const int RetCodeFieldNumber = 1;
    private int retCode_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int RetCode {
      get { return retCode_; }
      set {
        retCode_ = value;
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void WriteTo(pb::CodedOutputStream output) {
      if (RetCode != 0) {
        output.WriteRawTag(8);
        output.WriteInt32(RetCode);
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int CalculateSize() {
      int size = 0;
      if (RetCode != 0) {
        size += 1 + pb::CodedOutputStream.ComputeInt32Size(RetCode);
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
          case 8: {
            RetCode = input.ReadInt32();
            break;
          }
        }
      }
    }

  }

  /// <summary>
  /// In every enum here that ends in a Count member, Count equals the number of members before it
  /// and the values run from 0 without gaps, e.g. AppId.Count = 2 after None and Test, so 0 &lt;= v
  /// &lt; Count tells whether v is named.
  /// </summary>
  public enum AppId {
    None = 0,
    Test = 1,
    Count = 2,
  }

  public enum AvatarGender {
    GenderNa = 0,
    GenderMale = 1,
    GenderFemale = 2,
    GenderCount = 3,
  }

  public enum AvatarNetStatus {
    /// <summary>
    /// Online is 0 here but 2 in AvatarStatus, and Offline is 2 here but 0 there, so a value cannot
    /// be cast from one of these enums to the other.
    /// </summary>
    Online = 0,
    Away = 1,
    Offline = 2,
    Count = 3,
  }

  public enum AvatarPlatForm {
    PlatNone = 0,
    PlatPc = 1,
    PlatAndroid = 2,
    PlatIos = 3,
    PlatWeb = 4,
    PlatCount = 5,
  }

  public enum AvatarStatus {
    Offline = 0,
    Logining = 1,
    Online = 2,
    Ingame = 3,
    Count = 4,
  }

  public enum GameAvatarStatus {
    Waitstart = 0,
    Start = 1,
    Auto = 2,
    End = 3,
    Visit = 4,
    Count = 5,
  }

  public enum GameEndType {
    None = 0,
    Normal = 1,
    Abandon = 2,
    Count = 3,
  }

  public enum GameSanxiaoType {
    None = 0,
    Normal = 1,
    Count = 2,
  }

  /// <summary>
  /// End is 2 here but 3 in GameAvatarStatus; table and avatar states are separate numberings.
  /// </summary>
  public enum GameTableStatus {
    Waitstart = 0,
    Start = 1,
    End = 2,
    Count = 3,
  }

  public enum GameType {
    None = 0,
    Sanxiao = 1,
    Count = 2,
  }

  public enum KickReason {
    /// <summary>
    /// An absent or zero reason reads as Error, since 0 is both the wire default and this member.
    /// </summary>
    Error = 0,
    Multilogin = 1,
    Count = 2,
  }

  public enum LoginType {
    None = 0,
    Temp = 1,
    Weixin = 2,
    Count = 3,
  }

  /// <summary>
  /// Codes fall in ranges: 0 to 2 general, 100 to 104 avatar, 200 to 202 table, 300 to 305
  /// real-name; the gaps mean a range check cannot validate a value, while Enum.IsDefined can.
  /// </summary>
  public enum RetCode {
    RetOk = 0,
    RetErrInternal = 1,
    RetServerWaitForRestart = 2,
    RetAvatarNotExist = 100,
    RetAvatarAlreadyExist = 101,
    RetAvatarPasswordError = 102,
    RetAvatarInGame = 103,
    RetAvatarMoneyLimit = 104,
    RetTableFull = 200,
    RetTableInGame = 201,
    RetTableNotExist = 202,
    RetRealnameInvalidIdcard = 300,
    RetRealnameTimeLimit = 301,
    RetRealnameMoneyLimit = 302,
    RetRealnamePayLimit = 303,
    RetRealnamePaySingleLimit = 304,
    RetRealnamePayMonthLimit = 305,
    /// <summary>
    /// 65535 is the largest 16-bit unsigned value, far above the grouped ranges.
    /// </summary>
    RetErrCustom = 65535,
  }

  public enum SanXiaoActionType {
    None = 0,
    Exchange = 1,
    Refresh = 2,
    Count = 3,
  }

  /// <summary>
  /// Members _1 to _9 equal their digits, so (SanXiaoDateType)5 is _5; None, 0, is the default.
  /// </summary>
  public enum SanXiaoDateType {
    None = 0,
    _1 = 1,
    _2 = 2,
    _3 = 3,
    _4 = 4,
    _5 = 5,
    _6 = 6,
    _7 = 7,
    _8 = 8,
    _9 = 9,
    Count = 10,
  }

}

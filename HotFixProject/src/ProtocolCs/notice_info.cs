/*
 * Holds one player notice (a title, body text, a ContentUrl string and an app number) and converts
 * it to and from protobuf bytes. WriteTo and CalculateSize skip the same empty or zero fields, so
 * the size reported matches the bytes written. MergeFrom reads tags until the input ends and
 * overwrites each field it finds.
 */
#pragma warning disable 1591, 0612, 3021
#region Designer generated code

using pb = global::Google.Protobuf;
using pbc = global::Google.Protobuf.Collections;
using pbr = global::Google.Protobuf.Reflection;
using scg = global::System.Collections.Generic;
namespace ProtocolCs {

  /// <summary>
  /// 公告
  /// </summary>
  public sealed class notice_info : pb::IMessage {

    /// <summary>
    /// Each parse through this parser starts from a new instance with default values and fills it
    /// through MergeFrom.
    /// </summary>
    private static readonly pb::MessageParser<notice_info> _parser = new pb::MessageParser<notice_info>(() => new notice_info());
    public static pb::MessageParser<notice_info> Parser { get { return _parser; } }

    public const int TitleFieldNumber = 1;
    private string title_ = "";
    public string Title {
      get { return title_; }
      set {
        // A null value throws ArgumentNullException, so the field is never null. An empty string
        // counts as unset because WriteTo leaves it out.
        title_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
      }
    }

    public const int ContentFieldNumber = 2;
    private string content_ = "";
    public string Content {
      get { return content_; }
      set {
        content_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
      }
    }

    public const int ContentUrlFieldNumber = 3;
    private string contentUrl_ = "";
    public string ContentUrl {
      get { return contentUrl_; }
      set {
        contentUrl_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
      }
    }

    public const int AppIdFieldNumber = 4;
    private int appId_;
    public int AppId {
      get { return appId_; }
      set {
        appId_ = value;
      }
    }

    public void WriteTo(pb::CodedOutputStream output) {
      if (Title.Length != 0) {
        // Tag 10 is field 1 times 8 plus wire type 2 (length-delimited). Tags 18 and 26 below
        // follow the same rule for fields 2 and 3.
        output.WriteRawTag(10);
        output.WriteString(Title);
      }
      if (Content.Length != 0) {
        output.WriteRawTag(18);
        output.WriteString(Content);
      }
      if (ContentUrl.Length != 0) {
        output.WriteRawTag(26);
        output.WriteString(ContentUrl);
      }
      if (AppId != 0) {
        // Tag 32 is field 4 times 8 plus wire type 0, a varint.
        output.WriteRawTag(32);
        output.WriteInt32(AppId);
      }
    }

    public int CalculateSize() {
      int size = 0;
      if (Title.Length != 0) {
        // For a Title of "abc", this adds one tag byte, one length byte and three UTF-8 bytes, 5
        // in total.
        size += 1 + pb::CodedOutputStream.ComputeStringSize(Title);
      }
      if (Content.Length != 0) {
        size += 1 + pb::CodedOutputStream.ComputeStringSize(Content);
      }
      if (ContentUrl.Length != 0) {
        size += 1 + pb::CodedOutputStream.ComputeStringSize(ContentUrl);
      }
      if (AppId != 0) {
        // A negative AppId is sign-extended to a 10-byte varint, so -1 adds 11.
        size += 1 + pb::CodedOutputStream.ComputeInt32Size(AppId);
      }
      return size;
    }

    public void MergeFrom(pb::CodedInputStream input) {
      uint tag;
      while ((tag = input.ReadTag()) != 0) {
      switch(tag) {
          default:
            // Tags this type does not know are skipped rather than rejected, and a repeated known
            // tag overwrites the earlier value.
            input.SkipLastField();
            break;
          case 10: {
            Title = input.ReadString();
            break;
          }
          case 18: {
            Content = input.ReadString();
            break;
          }
          case 26: {
            ContentUrl = input.ReadString();
            break;
          }
          case 32: {
            AppId = input.ReadInt32();
            break;
          }
        }
      }
    }
  }
}

#endregion Designer generated code

/*
 * Tests check that the client splits a received byte stream into whole packets and that messages
 * keep their fields across encoding. Frame builds a wire packet (a 16-byte header, then the body)
 * so the tests can feed it to NetConnector. The first test uses reflection to set NetConnector's
 * private byte buffer and read its packet queue.
 */
using System.IO;
using System.Reflection;
using Google.Protobuf;
using ProtocolCs;
using Xunit;

/// <summary>The client's package framing and the message encoding that every job rests on.</summary>
public class RuleTests
{
    /// <summary>
    /// Flags for reaching the connector's non-public instance fields byteArray and pkgMgr.
    /// </summary>
    static readonly BindingFlags Private = BindingFlags.Instance | BindingFlags.NonPublic;

    /// <summary>A frame as NetConnector.SendData builds it: the header in network order, then the body.</summary>
    static byte[] Frame(CS_CMD_ID cmd, IMessage message)
    {
        var body = new MemoryStream();
        message.WriteTo(body);
        // The total length counts the 16-byte header plus the body, so a 20-byte body gives 36.
        var head = new PkgHeadCS { m_iCmd = (int)cmd, m_uDataLen = (uint)body.Length, m_uTotalLen = 16 + (uint)body.Length };
        // Converted before serializing so the header bytes go out in network order.
        head.ToNetworkOrder();
        var frame = new MemoryStream();
        NetConnector.StructToBytes(head, frame);
        body.WriteTo(frame);
        return frame.ToArray();
    }

    /// <summary>
    /// Nested click and target values plus a repeated list entry let a round trip check nested and
    /// repeated fields; score lands in RetCode.
    /// </summary>
    static game_sanxiao_action_ack Action(int score) => new game_sanxiao_action_ack
    {
        RetCode = score,
        ActionInfo = new sanxiao_action_info
        {
            DateClick = new sanxiao_data_info { PosX = 1, PosY = 2, DateType = 3 },
            DateTarget = new sanxiao_data_info { PosX = 2, PosY = 2, DateType = 4 },
            DateList = { new sanxiao_data_info { PosX = 6, PosY = 6, DateType = 9 } },
            IsAuto = true,
        },
    };

    [Fact]
    public void SplitPacketsQueuesWholeFramesAndKeepsTheRest()
    {
        var connector = new NetConnector(null);
        var received = new ByteArray();
        byte[] first = Frame(CS_CMD_ID.DEF_CMD_CS_GAME_SANXIAO_ACTION_ACK, Action(7)), second = Frame(CS_CMD_ID.DEF_CMD_CS_SERVER_KICK_NTF, new server_kick_ntf { Reason = 1 });
        received.WriteBytes(first);
        received.WriteBytes(second);
        // These 5 bytes are shorter than a 16-byte header, so they must stay buffered rather than
        // become a packet.
        received.WriteBytes(first, 0, 5);
        // Injecting the buffer directly tests splitting without a socket.
        typeof(NetConnector).GetField("byteArray", Private).SetValue(connector, received);
        connector.SplitPackets();

        var packets = (PkgMgr)typeof(NetConnector).GetField("pkgMgr", Private).GetValue(connector);
        Assert.Equal(2, packets.GetPkgCount());
        Assert.Equal(5, ((ByteArray)typeof(NetConnector).GetField("byteArray", Private).GetValue(connector)).Length);
        var packet = new ByteArray();
        packets.PeekPkg(packet);
        var head = new PkgHeadCS();
        NetConnector.BytesToStruct(ref head, new MemoryStream(packet.Buffer));
        // The data length must equal the frame length minus the 16 header bytes.
        Assert.Equal(((int)CS_CMD_ID.DEF_CMD_CS_GAME_SANXIAO_ACTION_ACK, (uint)first.Length - 16), (head.m_iCmd, head.m_uDataLen));
        // The body starts after the 16-byte header and runs to the end of the packet.
        var ack = game_sanxiao_action_ack.Parser.ParseFrom(new MemoryStream(packet.Buffer, 16, packet.Length - 16));
        Assert.Equal(Action(7).ActionInfo.DateList[0].DateType, ack.ActionInfo.DateList[0].DateType);
        Assert.Equal((7, 1, 4, true), (ack.RetCode, ack.ActionInfo.DateClick.PosX, ack.ActionInfo.DateTarget.DateType, ack.ActionInfo.IsAuto));

        var bad = new ByteArray();
        // This eight-byte buffer is expected to make SplitPackets throw InvalidDataException.
        bad.WriteBytes(new byte[] { 0, 0, 0, 8, 0, 0, 0, 0 });
        typeof(NetConnector).GetField("byteArray", Private).SetValue(connector, bad);
        Assert.Throws<InvalidDataException>(() => connector.SplitPackets());
    }

    [Fact]
    public void LoginRequestKeepsEveryFieldOnTheWire()
    {
        // The non-ASCII nickname checks that string fields round-trip as UTF-8.
        var req = new login_req { AvatarId = 90000300UL, LoginType = 2, OpenId = "o-1", UniqueId = "u-1", NickName = "微信玩家", AutoLogin = true, Gender = 1 };
        var stream = new MemoryStream();
        req.WriteTo(stream);
        // The bytes written must match the size the message predicts.
        Assert.Equal(req.CalculateSize(), stream.Length);
        var back = login_req.Parser.ParseFrom(new MemoryStream(stream.ToArray()));
        Assert.Equal((90000300UL, 2, "o-1", "u-1", "微信玩家", true, 1), (back.AvatarId, back.LoginType, back.OpenId, back.UniqueId, back.NickName, back.AutoLogin, back.Gender));
    }
}

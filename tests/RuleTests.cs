using System;
using System.IO;
using ProtocolCs;
using Servers;
using Xunit;

public class RuleTests
{
    [Fact]
    public void BoardSwapsClearsAndLetsColumnsFall()
    {
        var board = new Board(new Random(1));
        for (int x = 0; x < 7; x++) for (int y = 0; y < 7; y++) board.Cells[x, y] = 1 + (x * 7 + y) % 9;
        int above = board.Cells[2, 3], top = board.Cells[2, 6], click = board.Cells[0, 0], target = board.Cells[1, 0];
        int n = board.Apply(new sanxiao_data_info { PosX = 0, PosY = 0 }, new sanxiao_data_info { PosX = 1, PosY = 0 },
            new[] { new sanxiao_data_info { PosX = 2, PosY = 1 }, new sanxiao_data_info { PosX = 2, PosY = 2 } });
        Assert.Equal(2, n);
        Assert.Equal(target, board.Cells[0, 0]);
        Assert.Equal(click, board.Cells[1, 0]);
        Assert.Equal(above, board.Cells[2, 1]);
        Assert.Equal(top, board.Cells[2, 4]);
        Assert.InRange(board.Cells[2, 6], 1, 9);
        var list = new System.Collections.Generic.List<sanxiao_data_info>(board.ToList());
        Assert.Equal(49, list.Count);
        Assert.Equal((2, 3), (list[17].PosX, list[17].PosY));
    }

    [Fact]
    public void IdCardChecksumDateAndAge()
    {
        var today = new DateTime(2026, 12, 25);
        Assert.Equal(36, RealName.Age("110105199001010010", today));
        Assert.Equal(11, RealName.Age("110105201501010017", today));
        Assert.Equal(-1, RealName.Age("110105199001010011", today));
        Assert.Equal(-1, RealName.Age("11010519900101001", today));
        Assert.Equal(-1, RealName.Age("110105199013010016", today));
    }

    [Fact]
    public void FrameHeaderIsBigEndianAndLongBodiesAreZlib()
    {
        var small = Frame.Build(CS_CMD_ID.DEF_CMD_CS_SERVER_KICK_NTF, new server_kick_ntf { Reason = 1 });
        Assert.Equal(new byte[] { 0, 0, 0, (byte)small.Length, 0, 0, 0x10, 0, 0, 0, 0, 2, 0, 0, 0, 0 }, small[..16]);
        var info = new sanxiao_avatar_info();
        info.DataList.AddRange(new Board(new Random(2)).ToList());
        var big = Frame.Build(CS_CMD_ID.DEF_CMD_CS_GAME_SANXIAO_GAMEINFO_NTF, new sanxiao_gameinfo_ntf { AvatarList = { info } });
        var body = Frame.Read(new MemoryStream(big), out var cmd, out int flags);
        Assert.Equal((CS_CMD_ID.DEF_CMD_CS_GAME_SANXIAO_GAMEINFO_NTF, 1), (cmd, flags));
        var plain = new MemoryStream();
        var z = new zlib.ZOutputStream(plain);
        z.Write(body, 0, body.Length);
        z.Flush();
        var back = sanxiao_gameinfo_ntf.Parser.ParseFrom(plain.ToArray());
        Assert.Equal(info.DataList[17].DateType, back.AvatarList[0].DataList[17].DateType);
    }
}

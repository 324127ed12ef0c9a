using System;
using System.IO;
using System.Text.RegularExpressions;
using Servers;
using UnityEngine;
using Xunit;

/// <summary>The jobs driven through the start as a player types them, against the server stand-in.</summary>
public class JobTests
{
    static string Do(params string[] lines)
    {
        foreach (var line in lines) Program.Execute(line);
        return Program.Screen();
    }

    [Fact]
    public void GuestLoginRealNameChallengeAndPlayToTheResult()
    {
        Application.persistentDataPath = Path.Combine(Path.GetTempPath(), "jobs-" + Guid.NewGuid().ToString("N"));
        var server = new GameServer(10601, 3, "http://127.0.0.1:10681", AppContext.BaseDirectory, 1);
        server.Start();
        try
        {
            Program.Setup(false);
            AppStart.gameServerPort = 10601;
            Program.RunFor(3);
            Assert.Contains("Canvas/pnl_Login/btn_LoginVisit", Program.Screen());
            string lobby = Do("toggle Canvas/pnl_Login/Image/togXieYi", "type Canvas/pnl_Login/InputField 90000300",
                "click Canvas/pnl_Login/btn_LoginVisit", "wait 2");
            Assert.Contains("NickName \"游客90000300\"", lobby);
            Assert.Contains("Diamond/Image/Text \"100\"", lobby);
            Assert.Contains("未实名认证", Do("click Canvas/pnl_Lobby/Panel/BtnTiaoZhan", "wait 1"));
            const string dlg = "Canvas/Dlg_ShiMingRenZhen(Clone)/Image";
            Assert.Contains("认证成功", Do("click Canvas/Dlg_Common(Clone)/Background/ButtonOK", "click Canvas/pnl_Lobby/Panel/BtnShiMin",
                "type " + dlg + "/Panel/Name 张三", "type " + dlg + "/Panel/ID 110105199001010010", "click " + dlg + "/QieHuanZhangHao", "wait 1"));
            string game = Do("click Canvas/pnl_Lobby/Panel/BtnTiaoZhan", "wait 2");
            Assert.Matches(new Regex(@"lie 0 \|( [1-9]){7}"), game);
            Assert.Contains("得分:", Do("wait 3"));
        }
        finally { server.Stop(); }
    }
}

extern alias servers;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using servers::Servers;
using UnityEngine;
using Xunit;
using Xunit.Abstractions;
using Xunit.Sdk;

/// <summary>One game, started once as the start program starts it, against the server stand-ins.</summary>
public class Game : IDisposable
{
    static readonly string Folder = Path.Combine(AppContext.BaseDirectory, "StreamingAssets", "hotfix");
    public readonly GameServer Server = new GameServer(10601, 6, "http://127.0.0.1:10681", Folder, 2);
    readonly UpdateServer update = new UpdateServer(10681, Folder, 2);

    public Game()
    {
        Application.persistentDataPath = Path.Combine(Path.GetTempPath(), "jobs-" + Guid.NewGuid().ToString("N"));
        Server.Start();
        update.Start();
        Program.Setup(false);
        AppStart.gameServerPort = 10601;
        AppStart.updateServerHost = "http://127.0.0.1:10681";
        AppStart.isDebugLog = true;
    }

    public void Dispose() { Server.Stop(); update.Stop(); }
}

/// <summary>The jobs follow each other in one game, as a player goes through them.</summary>
public class ByName : ITestCaseOrderer
{
    public IEnumerable<T> OrderTestCases<T>(IEnumerable<T> testCases) where T : ITestCase => testCases.OrderBy(t => t.TestMethod.Method.Name);
}

[TestCaseOrderer("ByName", "tests")]
public class JobTests : IClassFixture<Game>
{
    const string Login = "Canvas/pnl_Login/", Lobby = "Canvas/pnl_Lobby/Panel/", Dlg = "Canvas/Dlg_Common(Clone)/Background/";
    readonly Game game;

    public JobTests(Game game) { this.game = game; }

    static string Do(params string[] lines)
    {
        foreach (var line in lines) Program.Execute(line);
        return Program.Screen();
    }

    static string GuestLogin(string number, string seconds = "2") =>
        Do("type " + Login + "InputField " + number, "click " + Login + "btn_LoginVisit", "wait " + seconds);

    [Fact]
    public void J01_StartLoadsScriptAndBundlesToTheLoginScreen()
    {
        string screen = Do("wait 3");
        Assert.Contains(Login + "btn_LoginVisit [button]", screen);
        Assert.Contains(Login + "Image/togXieYi [off]", screen);
    }

    [Fact]
    public void J02_AgreementAndPrivacyDialogs()
    {
        Assert.Contains("Bg/Text (1) \"User agreement\"", Do("click " + Login + "Image/togXieYi/btnXieYi"));
        Assert.DoesNotContain("Dlg_XieYi", Do("click Canvas/Dlg_XieYi(Clone)/Bg/Back"));
        Assert.Contains("Bg/Text (1) \"隐私政策\"", Do("click " + Login + "Image/togXieYi/btnYinSi"));
        Do("click Canvas/Dlg_XieYi(Clone)/Bg/Back", "toggle " + Login + "Image/togXieYi");
    }

    [Fact]
    public void J03_GuestLoginChecksTheNumberAndShowsTheLobby()
    {
        Assert.Contains("游客登录码必须大于 90000001", GuestLogin("", "0.2"));
        Assert.Contains("游客登录码必须大于 90000001", GuestLogin("90000000", "0.2"));
        string lobby = GuestLogin("90000300");
        Assert.Contains("NickName \"游客90000300\"", lobby);
        Assert.Contains("Coin/Image/TxtCoin \"1000\"", lobby);
        Assert.Contains("Diamond/Image/Text \"100\"", lobby);
    }

    [Fact]
    public void J04_RankingPagesSlide()
    {
        Assert.Contains("Mask/PanelDefault @-963,0", Do("click " + Lobby + "BtnPaiHang", "wait 0.2", "click Canvas/PaiHang(Clone)/ImgBg/Mask/ImgCtr/Btnleft", "wait 1"));
        Assert.DoesNotContain("PaiHang(Clone)", Do("click Canvas/PaiHang(Clone)/ImgBg/BtnClose"));
    }

    [Fact]
    public void J05_RealNameIsNeededAndTheIdCardChecked()
    {
        Assert.Contains("未实名认证，无法开始游戏。", Do("click " + Lobby + "BtnTiaoZhan", "wait 1"));
        const string dlg = "Canvas/Dlg_ShiMingRenZhen(Clone)/Image/";
        string Verify(string id)
        {
            string screen = Do("type " + dlg + "Panel/ID " + id, "click " + dlg + "QieHuanZhangHao", "wait 0.5");
            Do("wait 1.6");
            return screen;
        }
        Do("click " + Dlg + "ButtonOK", "click " + Lobby + "BtnShiMin", "type " + dlg + "Panel/Name 张三");
        Assert.Contains("您输入的身份证位数不够", Verify("1101051990"));
        Assert.Contains("身份证号不合法", Verify("110105199013010016"));
        Assert.Contains("身份证号不合法", Verify("110105199001010011"));
        Assert.Contains("认证成功", Verify("110105199001010010"));
    }

    [Fact]
    public void J06_PlayClearsARunRefreshesAndEndsWithTheResult()
    {
        string game = Do("click " + Lobby + "BtnTiaoZhan", "wait 1");
        for (int i = 0; i < 10 && (game.Contains(" .") || Grid(game) != Grid(Do("wait 0.3"))); i++) game = Do("wait 0.3");
        var swap = FindSwap(game);
        Assert.NotNull(swap);
        var (x, y, dx, dy) = swap.Value;
        string after = Do($"drag {x},{y} {dx * 50} {dy * 50}", "wait 1");
        Assert.True(Coin(after) > Coin(game));
        Assert.Contains("确定消耗10钻石刷新？", Do("click Canvas/pnl_Game/BtnFresh"));
        string refreshed = Do("click " + Dlg + "ButtonOK", "wait 0.5");
        Assert.Contains("刷新成功!", refreshed);
        Assert.Contains("DiamondTxt \"90\"", refreshed);
        Assert.Contains("TxtScore \"得分:", Do("wait 5"));
        Assert.Contains(Lobby + "BtnTiaoZhan", Do("click Canvas/pnl_Game/ImgOutBg/Image/BtnOutRoom", "wait 1"));
    }

    static string Grid(string screen) => string.Join("\n", Regex.Matches(screen, @"lie \d \|.*").Select(m => m.Value));

    static int Coin(string screen) => int.TryParse(Regex.Match(screen, "CoinTxt \"([0-9]+)\"").Groups[1].Value, out int coin) ? coin : 0;

    /// <summary>A swap of two neighbours, read off the printed grid, that makes a run of three.</summary>
    static (int, int, int, int)? FindSwap(string screen)
    {
        var t = new char[7, 7];
        foreach (Match m in Regex.Matches(screen, @"lie (\d) \|((?: \S){7})"))
            for (int x = 0; x < 7; x++) t[x, m.Groups[1].Value[0] - '0'] = m.Groups[2].Value[2 * x + 1];
        bool Run()
        {
            for (int a = 0; a < 7; a++)
                for (int b = 0; b + 2 < 7; b++)
                    if (t[a, b] == t[a, b + 1] && t[a, b] == t[a, b + 2] || t[b, a] == t[b + 1, a] && t[b, a] == t[b + 2, a]) return true;
            return false;
        }
        for (int x = 0; x < 7; x++)
            for (int y = 0; y < 7; y++)
                foreach (var (dx, dy) in new[] { (1, 0), (0, 1) })
                {
                    if (x + dx > 6 || y + dy > 6) continue;
                    (t[x, y], t[x + dx, y + dy]) = (t[x + dx, y + dy], t[x, y]);
                    bool run = Run();
                    (t[x, y], t[x + dx, y + dy]) = (t[x + dx, y + dy], t[x, y]);
                    if (run) return (x, y, dx, dy);
                }
        return null;
    }

    [Fact]
    public void J07_LostConnectionReconnectsAndAKickEndsTheSession()
    {
        game.Server.Drop();
        Assert.Contains("网络不佳，重新连接服务器", Do("wait 1"));
        Assert.Contains("NickName \"游客90000300\"", Do("click " + Dlg + "ButtonOK", "wait 2"));
        game.Server.Kick(1);
        string kicked = Do("wait 1");
        Assert.Contains("用户在其他地方登录！", kicked);
        Assert.Contains("您被踢下线，请重新登陆！", kicked);
        Assert.Contains(Login + "btn_LoginVisit", Do("click " + Dlg + "ButtonOK", "wait 3"));
    }

    [Fact]
    public void J08_WeChatLoginAndShareThroughTheJavaBridge()
    {
        string lobby = Do("send Canvas GetNickName 微信玩家", "send Canvas GetUserInfo {\"openid\":\"o-1\",\"unionid\":\"u-1\",\"sex\":1,\"headimgurl\":\"\"}", "wait 2");
        Assert.Contains("NickName \"微信玩家\"", lobby);
        Do("send Native EclipseShareText 来玩 0");
        Assert.Contains(AndroidJavaObject.calls, c => c.EndsWith("ShareText(UnityEngine.AndroidJavaObject, 来玩, 0)"));
    }

    [Fact]
    public void J09_SettingsAreKeptAndSwitchAccountGoesBackToLogin()
    {
        const string dlg = "Canvas/Dlg_Setting(Clone)/Image/";
        Assert.Contains(dlg + "Panel/Music [on]", Do("click " + Lobby + "BtnSetting", "wait 0.2"));
        Do("toggle " + dlg + "Panel/Music", "click " + dlg + "Back");
        Assert.Equal(0, PlayerPrefs.GetInt("AudioMusic", 1));
        Assert.Contains(dlg + "Panel/Music [off]", Do("click " + Lobby + "BtnSetting", "wait 0.2"));
        Assert.Contains(Login + "btn_LoginVisit", Do("click " + dlg + "BtnQieHuan", "wait 3"));
    }

    [Fact]
    public void J10_DebugPanelShowsAndClearsTheLog()
    {
        Assert.Contains("Content/Text \"", Do("click DebugCanvas/dlg_debug/btn_debug"));
        Assert.Contains("Content/Text \"[调试信息]\\n\"", Do("click DebugCanvas/dlg_debug/scroll_view/btn_clear"));
        Assert.DoesNotContain("scroll_view", Do("click DebugCanvas/dlg_debug/scroll_view/btn_close"));
    }

    [Fact]
    public void J11_VoiceIsRecordedUploadedDownloadedAndPlayed()
    {
        Do("send Native Click_btnStartRecord 1 1 0 0", "send Native Click_btnStopRecord", "wait 0.2");
        string id = Directory.GetFiles(Path.Combine(Application.persistentDataPath, "voice_store")).Select(Path.GetFileName).Single();
        Do("send Native Click_btnDownloadFile " + id, "wait 0.2");
        Assert.Equal(File.ReadAllBytes(Path.Combine(Application.persistentDataPath, "recording.dat")),
            File.ReadAllBytes(Path.Combine(Application.persistentDataPath, "download.dat")));
    }

    [Fact]
    public void J12_RemoteUpdateDownloadsTheNewerScript()
    {
        GuestLogin("90000300");
        AppStart.isLocal = false;
        Assert.Contains(Login + "btn_LoginVisit", Do("click " + Lobby + "BtnSetting", "wait 0.2", "click Canvas/Dlg_Setting(Clone)/Image/BtnQieHuan", "wait 4"));
        Assert.True(File.Exists(Path.Combine(Application.persistentDataPath, "hotfixproject.bytes")));
        Assert.True(Directory.GetFiles(Path.Combine(Application.persistentDataPath, "ab")).Length >= 4);
    }

    [Fact]
    public void J13_BackKeyAsksBeforeExit()
    {
        Assert.Contains("确定要退出游戏吗？", Do("back", "wait 0.2"));
        Assert.DoesNotContain("确定要退出游戏吗？", Do("click " + Dlg + "ButtonCancel"));
        Do("back", "wait 0.2", "click " + Dlg + "ButtonOK");
        Assert.True(Application.isQuitting);
    }
}

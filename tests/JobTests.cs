/*
 * Drives the whole game in this process through a sequence of jobs that run in name order against
 * one shared game, its game server and its update server. Each job types commands through
 * Program.Execute and polls Program.Screen, the printed scene, frame by frame with Until until the
 * awaited text or condition shows. State carries from job to job: the guest 90000300 that J03 logs
 * in, the diamonds J06 spends, the login or lobby screen a job ends on, and files under the
 * temporary persistentDataPath. J06 and J07 read the printed 7x7 grid to find a swap that makes a
 * run, then drag it.
 */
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
    /// <summary>
    /// Both servers serve from this one folder beside the test binaries; the update server's port,
    /// 10681, is the one in the game server's update URL and in AppStart.updateServerHost below.
    /// </summary>
    static readonly string Folder = Path.Combine(AppContext.BaseDirectory, "StreamingAssets", "hotfix");
    public readonly GameServer Server = new GameServer(10601, 20, "http://127.0.0.1:10681", Folder, 2);
    readonly UpdateServer update = new UpdateServer(10681, Folder, 2);

    public Game()
    {
        // A fresh folder for each run, set before anything starts, so the files the jobs look for
        // (voice_store, download.dat, hotfixproject.bytes, the ab folder) begin absent and J13's
        // count of exactly one stored file holds.
        Application.persistentDataPath = Path.Combine(Path.GetTempPath(), "jobs-" + Guid.NewGuid().ToString("N"));
        Server.Start();
        update.Start();
        Program.Setup(false);
        // These match the ports of the two servers built above, so the game reaches the servers
        // this fixture started.
        AppStart.gameServerPort = 10601;
        AppStart.updateServerHost = "http://127.0.0.1:10681";
        AppStart.isDebugLog = true;
    }

    /// <summary>
    /// Runs once, after the last job, since IClassFixture shares one Game across every job of the
    /// class.
    /// </summary>
    public void Dispose() { Server.Stop(); update.Stop(); }
}

/// <summary>The jobs follow each other in one game, as a player goes through them.</summary>
public class ByName : ITestCaseOrderer
{
    /// <summary>
    /// Names sort as strings and the numbers are zero-padded, so J09 comes before J10 and the jobs
    /// run J01 to J15; this order matters because each job starts on the screen and account that
    /// the one before left.
    /// </summary>
    public IEnumerable<T> OrderTestCases<T>(IEnumerable<T> testCases) where T : ITestCase => testCases.OrderBy(t => t.TestMethod.Method.Name);
}

/// <summary>
/// The orderer is named by type and assembly; ByName is in no namespace, so "ByName" is its full
/// name.
/// </summary>
[TestCaseOrderer("ByName", "tests")]
public class JobTests : IClassFixture<Game>, IDisposable
{
    /// <summary>
    /// Prefixes of paths in the printed scene; Dlg is the shared question dialog whose ButtonOK and
    /// ButtonCancel answer most prompts in the jobs.
    /// </summary>
    const string Login = "Canvas/pnl_Login/", Lobby = "Canvas/pnl_Lobby/Panel/", Dlg = "Canvas/Dlg_Common(Clone)/Background/";
    const string Setting = "Canvas/Dlg_Setting(Clone)/Image/", Back = "Canvas/pnl_Game/BtnBack";
    readonly Game game;

    public JobTests(Game game) { this.game = game; }

    /// <summary>A job that ends at a table leaves it, and the platform is the start's again.</summary>
    public void Dispose()
    {
        // J07 and J10 switch to Android, so the platform is reset before the next job starts.
        Application.platform = RuntimePlatform.LinuxPlayer;
        // Find gives null when nothing matches, so this leaves only when a table's back button is
        // on screen, as after J07.
        if (GameObject.Find(Back)) LeaveTable();
    }

    /// <summary>Back from a table, up to the lobby.</summary>
    static string LeaveTable() => Until(Lobby + "BtnTiaoZhan", 300, "click " + Back);

    static string Do(params string[] lines)
    {
        // Unlike Until, this runs no frames of its own, so an assert on its screen only suits what
        // a command shows at once.
        foreach (var line in lines) Program.Execute(line);
        return Program.Screen();
    }

    /// <summary>Types the lines, then runs frames, one at least, until the screen shows what is awaited,
    /// at most the given number of frames (30 a second); returns that screen.</summary>
    static string Until(Func<string, bool> shown, int frames = 300, params string[] lines)
    {
        string screen = Do(lines);
        // Runs a first frame even when the screen already shows what is awaited, then stops at the
        // first screen that shows it or after the given count: with 300 frames and text that
        // appears after the twelfth frame, RunFor is called twelve times.
        for (int i = 0; i == 0 || i < frames && !shown(screen); i++)
        {
            Program.RunFor(Program.FrameTime);
            screen = Program.Screen();
        }
        // A timeout fails the job with the last screen printed, so the failure shows what the game
        // showed instead.
        Assert.True(shown(screen), "not shown within " + frames + " frames:\n" + screen);
        return screen;
    }

    /// <summary>
    /// A plain substring test, so an awaited path also matches any longer path that begins with it.
    /// </summary>
    static string Until(string text, int frames = 300, params string[] lines) => Until(s => s.Contains(text), frames, lines);

    /// <summary>
    /// J03 passes an empty number to check that an empty field is refused.
    /// </summary>
    static string GuestLogin(string number) => Do("type " + Login + "InputField " + number, "click " + Login + "btn_LoginVisit");

    static bool NoPopup(string screen) => !screen.Contains("dlg_popup");

    /// <summary>Settings, then switch account: the start scene again, up to what is awaited (the login screen).</summary>
    static string SwitchAccount(int frames = 600, string awaited = Login + "btn_LoginVisit")
    {
        // The settings dialog is awaited first so that the next click finds its switch button.
        Until(Setting + "BtnQieHuan", 300, "click " + Lobby + "BtnSetting");
        // frames and awaited serve J14, whose remote update needs 900 frames and, once, waits for
        // a failure text instead of the login screen.
        return Until(awaited, frames, "click " + Setting + "BtnQieHuan");
    }

    /// <summary>Whether something on this machine accepts connections on the port.</summary>
    static bool Listening(int port)
    {
        // The TcpClient constructor connects at once; a refused connection throws SocketException,
        // read here as nothing listening.
        try { using (new System.Net.Sockets.TcpClient("127.0.0.1", port)) return true; }
        catch (System.Net.Sockets.SocketException) { return false; }
    }

    [Fact]
    public void J01_StartLoadsScriptAndBundlesToTheLoginScreen()
    {
        // The start as the README runs it, with its settings (debug off), before this game opens its debug port.
        var info = new System.Diagnostics.ProcessStartInfo(Environment.GetEnvironmentVariable("DOTNET_HOST_PATH") ?? "dotnet", "start.dll")
        { WorkingDirectory = AppContext.BaseDirectory, RedirectStandardInput = true, RedirectStandardOutput = true };
        // The separate start gets a data folder of its own, apart from the one Game set for the
        // game in this process.
        info.Environment["GAME_PERSISTENT"] = Path.Combine(Path.GetTempPath(), "start-" + Guid.NewGuid().ToString("N"));
        using (var start = System.Diagnostics.Process.Start(info))
        {
            var started = new System.Threading.ManualResetEventSlim();
            // Output is read asynchronously, so the wait below blocks until the start prints this
            // exact line or two minutes pass.
            start.OutputDataReceived += (_, e) => { if (e.Data == "App Start OK") started.Set(); };
            start.BeginOutputReadLine();
            try
            {
                Assert.True(started.Wait(TimeSpan.FromMinutes(2)), "the start did not load its script");
                // J12 finds port 56000 open in this process; the separate start, with debug off,
                // must not have it open.
                Assert.False(Listening(56000));
            }
            finally { start.Kill(); }
        }
        // Back in this process: up to 600 frames for the login screen, with the agreement toggle
        // still off.
        Assert.Contains(Login + "Image/togXieYi [off]", Until(Login + "btn_LoginVisit [button]", 600));
    }

    [Fact]
    public void J02_AgreementAndPrivacyDialogs()
    {
        // Both buttons open the same dialog with different titles; its Back button closes it.
        Assert.Contains("Bg/Text (1) \"User agreement\"", Do("click " + Login + "Image/togXieYi/btnXieYi"));
        Assert.DoesNotContain("Dlg_XieYi", Do("click Canvas/Dlg_XieYi(Clone)/Bg/Back"));
        Assert.Contains("Bg/Text (1) \"隐私政策\"", Do("click " + Login + "Image/togXieYi/btnYinSi"));
        // Flips the agreement toggle that J01 found off, before J03 logs in.
        Do("click Canvas/Dlg_XieYi(Clone)/Bg/Back", "toggle " + Login + "Image/togXieYi");
    }

    [Fact]
    public void J03_GuestLoginChecksTheNumberAndShowsTheLobby()
    {
        // An empty number and 90000000 draw the same refusal, and the popup must be gone before
        // the next login click.
        Assert.Contains("游客登录码必须大于 90000001", GuestLogin(""));
        Until(NoPopup);
        Assert.Contains("游客登录码必须大于 90000001", GuestLogin("90000000"));
        // The guest whose lobby shows 1000 coins and 100 diamonds; J06 spends from these 100, and
        // J07 looks this number up at the server.
        GuestLogin("90000300");
        string lobby = Until("NickName \"游客90000300\"");
        Assert.Contains("Coin/Image/TxtCoin \"1000\"", lobby);
        Assert.Contains("Diamond/Image/Text \"100\"", lobby);
    }

    [Fact]
    public void J04_RankingPagesSlide()
    {
        Until("Btnleft", 300, "click " + Lobby + "BtnPaiHang");
        // Waiting for the printed position of the default page waits out the slide.
        Until("Mask/PanelDefault @-963,0", 300, "click Canvas/PaiHang(Clone)/ImgBg/Mask/ImgCtr/Btnleft");
        Assert.DoesNotContain("PaiHang(Clone)", Do("click Canvas/PaiHang(Clone)/ImgBg/BtnClose"));
    }

    [Fact]
    public void J05_RealNameIsNeededAndTheIdCardChecked()
    {
        // Without real-name verification a challenge is refused; that message's OK is clicked
        // before the verification dialog is opened.
        Until("未实名认证，无法开始游戏。", 300, "click " + Lobby + "BtnTiaoZhan");
        const string dlg = "Canvas/Dlg_ShiMingRenZhen(Clone)/Image/";
        // Types the number, clicks the dialog's button QieHuanZhangHao, and waits for the answer
        // and then for its popup to go.
        void Verify(string id, string answer)
        {
            Until(answer, 300, "type " + dlg + "Panel/ID " + id, "click " + dlg + "QieHuanZhangHao");
            Until(NoPopup);
        }
        Until(dlg + "Panel/Name", 300, "click " + Dlg + "ButtonOK", "click " + Lobby + "BtnShiMin");
        Do("type " + dlg + "Panel/Name 张三");
        // Ten digits are refused as too few; the next two eighteen-digit numbers are refused as
        // invalid, and the last, which differs from the third only in its final digit, is
        // accepted.
        Verify("1101051990", "您输入的身份证位数不够");
        Verify("110105199013010016", "身份证号不合法");
        Verify("110105199001010011", "身份证号不合法");
        Verify("110105199001010010", "认证成功");
    }

    [Fact]
    public void J06_PlayClearsARunRefreshesAndEndsWithTheResult()
    {
        // A board at rest with a swap, after up to five deals.
        string board = Challenge();
        var swap = FindSwap(board);
        Assert.NotNull(swap);
        var (x, y, dx, dy) = swap.Value;
        // Drags tile x,y a distance of 50 toward its neighbour, then waits until the coins rise
        // above the board's count and the board is at rest again.
        Until(s => Coin(s) > Coin(board) && Still(s), 600, $"drag {x},{y} {dx * 50} {dy * 50}");
        // The first refresh is cancelled and must leave the 100 diamonds; the second, confirmed,
        // costs 10 and leaves 90.
        Assert.Contains(Dlg + "ButtonCancel [button]", Do("click Canvas/pnl_Game/BtnFresh"));
        Assert.Contains("DiamondTxt \"100\"", Do("click " + Dlg + "ButtonCancel"));
        Assert.Contains("确定消耗10钻石刷新？", Do("click Canvas/pnl_Game/BtnFresh"));
        Assert.Contains("DiamondTxt \"90\"", Until("刷新成功!", 300, "click " + Dlg + "ButtonOK"));
        // Up to 900 frames for the end of the game and its score.
        Until("TxtScore \"得分:", 900);
        Until(Lobby + "BtnTiaoZhan", 300, "click Canvas/pnl_Game/ImgOutBg/Image/BtnOutRoom");
    }

    [Fact]
    public void J07_AwayFromAGameOnAPhoneAndBackBringsTheGameBack()
    {
        // Dispose resets the platform after this job.
        Application.platform = RuntimePlatform.Android;
        string board = Challenge();
        // The loss of focus must reach the server: the job waits until player 90000300's table
        // there is marked away, and ?. gives false while the player or the table is missing.
        Until(_ => game.Server.Find(90000300)?.Table?.Away == true, 300, "send Canvas OnApplicationFocus False");
        var canvas = GameObject.Find("Canvas");
        // The Canvas kept above compares false once destroyed, so this waits for the scene to load
        // again and its board to settle; that board must match the one left, grid line by grid
        // line.
        string back = Until(s => !canvas && Still(s), 600, "send Canvas OnApplicationFocus True");
        Assert.Equal(Grid(board), Grid(back));
        var (x, y, dx, dy) = FindSwap(back).Value;
        canvas = GameObject.Find("Canvas");
        Until(s => Coin(s) > Coin(back) && Still(s), 600, $"drag {x},{y} {dx * 50} {dy * 50}");
        // The canvas of the reloaded scene must survive the move, so a move does not load the
        // scene yet again.
        Assert.True(canvas, "the game scene was loaded again after a move");
    }

    /// <summary>A challenge, up to its board at rest; a board with no move (one deal in about sixty) is
    /// left for a new table, as a player would.</summary>
    static string Challenge()
    {
        // On the fifth try the board is returned whether or not it has a swap; before that, a
        // board with none is left and a new challenge taken.
        for (int tries = 1; ; tries++)
        {
            string board = Until(Still, 600, "click " + Lobby + "BtnTiaoZhan");
            if (FindSwap(board) != null || tries == 5) return board;
            LeaveTable();
        }
    }

    /// <summary>
    /// Only the seven grid lines, so two screens compare by their boards alone.
    /// </summary>
    static string Grid(string screen) => string.Join("\n", Regex.Matches(screen, @"lie \d \|.*").Select(m => m.Value));

    /// <summary>
    /// Match gives an empty group when no coin text is shown, and TryParse then leaves 0.
    /// </summary>
    static int Coin(string screen) => int.TryParse(Regex.Match(screen, "CoinTxt \"([0-9]+)\"").Groups[1].Value, out int coin) ? coin : 0;

    /// <summary>The board's tiles read off the printed grid, by hang and lie.</summary>
    static char[,] Tiles(string screen)
    {
        var t = new char[7, 7];
        // Group 2 holds a space before each tile, so tile x sits at 2x+1: for "lie 3 | 4 1 2 ..."
        // t[0,3] is '4' and t[1,3] is '1'. The second index is the lie number, the first the place
        // along the line.
        foreach (Match m in Regex.Matches(screen, @"lie (\d) \|((?: \S){7})"))
            for (int x = 0; x < 7; x++) t[x, m.Groups[1].Value[0] - '0'] = m.Groups[2].Value[2 * x + 1];
        return t;
    }

    static bool Run(char[,] t)
    {
        // Three equal tiles in a row along either index; b stops at 4 so b+2 stays on the board.
        // Cells that no grid line filled hold '\0' and compare equal to each other.
        for (int a = 0; a < 7; a++)
            for (int b = 0; b + 2 < 7; b++)
                if (t[a, b] == t[a, b + 1] && t[a, b] == t[a, b + 2] || t[b, a] == t[b + 1, a] && t[b, a] == t[b + 2, a]) return true;
        return false;
    }

    /// <summary>The board whole and at rest: no hidden or moving tile, no run left to clear and no
    /// request waiting for its answer.</summary>
    static bool Still(string screen) =>
        Regex.Matches(screen, @"lie \d \|( [1-9]){7}\n").Count == 7 && !screen.Contains("Dlg_Loading") && !Run(Tiles(screen));

    /// <summary>A swap of two neighbours, read off the printed grid, that makes a run of three.</summary>
    static (int, int, int, int)? FindSwap(string screen)
    {
        var t = Tiles(screen);
        for (int x = 0; x < 7; x++)
            for (int y = 0; y < 7; y++)
                foreach (var (dx, dy) in new[] { (1, 0), (0, 1) })
                {
                    // Only right and down neighbours are tried, which covers each pair once; the
                    // bound keeps the neighbour on the 7x7 board.
                    if (x + dx > 6 || y + dy > 6) continue;
                    (t[x, y], t[x + dx, y + dy]) = (t[x + dx, y + dy], t[x, y]);
                    bool run = Run(t);
                    (t[x, y], t[x + dx, y + dy]) = (t[x + dx, y + dy], t[x, y]);
                    // The tiles are swapped back before the return, so t is left as read; with x
                    // outer and y inner, the first swap found is the one returned.
                    if (run) return (x, y, dx, dy);
                }
        return null;
    }

    [Fact]
    public void J08_LostConnectionReconnectsAndAKickEndsTheSession()
    {
        // After Drop the game must show its poor-network message on its own, and its OK
        // reconnects.
        game.Server.Drop();
        Until("网络不佳，重新连接服务器");
        var canvas = GameObject.Find("Canvas");
        // Reconnecting loads the scene again: the old Canvas must be gone and the lobby of guest
        // 90000300 shown.
        Until(s => !canvas && s.Contains("NickName \"游客90000300\""), 300, "click " + Dlg + "ButtonOK");
        game.Server.Kick(1);
        // Both texts of the kick must show; their OK leads back to the login screen, where J09
        // starts.
        Until(s => s.Contains("用户在其他地方登录！") && s.Contains("您被踢下线，请重新登陆！"));
        Until(Login + "btn_LoginVisit", 300, "click " + Dlg + "ButtonOK");
    }

    [Fact]
    public void J09_WeChatLoginAndShareThroughTheJavaBridge()
    {
        // The two messages are sent to Canvas as the Java bridge would send them; the user info is
        // JSON.
        Until("NickName \"微信玩家\"", 300, "send Canvas GetNickName 微信玩家", "send Canvas GetUserInfo {\"openid\":\"o-1\",\"unionid\":\"u-1\",\"sex\":1,\"headimgurl\":\"\"}");
        Do("send Native EclipseShareText 来玩 0");
        // AndroidJavaObject.calls records the calls the game made into Java; the share must have
        // reached ShareText with both its arguments.
        Assert.Contains(AndroidJavaObject.calls, c => c.EndsWith("ShareText(UnityEngine.AndroidJavaObject, 来玩, 0)"));
    }

    [Fact]
    public void J10_PhoneGuestNumberIsMadeOnceAndKeptAfterARestart()
    {
        Application.platform = RuntimePlatform.Android;
        string Restart()
        {
            // On a phone the login screen has no number field, and the guest number is the one
            // stored as LoginNumber in PlayerPrefs, as checked below.
            Assert.DoesNotContain(Login + "InputField", SwitchAccount());
            return Until(Lobby + "NickName", 300, "click " + Login + "btn_LoginVisit");
        }
        string first = Restart();
        Assert.Contains("NickName \"游客" + PlayerPrefs.GetString("LoginNumber") + "\"", first);
        // The second restart must log in the same guest as the first.
        Assert.Equal(Regex.Match(first, "NickName.*").Value, Regex.Match(Restart(), "NickName.*").Value);
    }

    [Fact]
    public void J11_SettingsAreKeptAndSwitchAccountGoesBackToLogin()
    {
        Until(Setting + "Panel/Music [on]", 300, "click " + Lobby + "BtnSetting");
        Do("toggle " + Setting + "Panel/Music", "click " + Setting + "Back");
        // 1 is the default when the key is missing, so 0 shows that the off state was saved.
        Assert.Equal(0, PlayerPrefs.GetInt("AudioMusic", 1));
        Until(Setting + "Panel/Music [off]", 300, "click " + Lobby + "BtnSetting");
        // Ends at the login screen, where J12 and J13 run and J14 logs in.
        Until(Login + "btn_LoginVisit", 600, "click " + Setting + "BtnQieHuan");
    }

    [Fact]
    public void J12_DebugPanelShowsAndClearsTheLog()
    {
        Assert.Contains("Content/Text \"", Do("click DebugCanvas/dlg_debug/btn_debug"));
        // After clearing, only the panel's heading and a newline, printed as \n, remain.
        Assert.Contains("Content/Text \"[调试信息]\\n\"", Do("click DebugCanvas/dlg_debug/scroll_view/btn_clear"));
        Assert.DoesNotContain("scroll_view", Do("click DebugCanvas/dlg_debug/scroll_view/btn_close"));
        // Unlike in J01's separate start, this game, started with isDebugLog true, has port 56000
        // open.
        Assert.True(Listening(56000));
    }

    [Fact]
    public void J13_VoiceIsRecordedUploadedDownloadedAndPlayed()
    {
        string store = Path.Combine(Application.persistentDataPath, "voice_store"), download = Path.Combine(Application.persistentDataPath, "download.dat");
        // Recording and stopping write recording.dat, which the upload copies into voice_store
        // under its file id; one file there means the upload finished.
        Until(_ => Directory.Exists(store) && Directory.GetFiles(store).Length == 1, 300, "send Native Click_btnStartRecord 1 1 0 0", "send Native Click_btnStopRecord");
        // The stored file's name is its id, so it serves as the download argument.
        Until(_ => File.Exists(download), 300, "send Native Click_btnDownloadFile " + Path.GetFileName(Directory.GetFiles(store).Single()));
        Assert.Equal(File.ReadAllBytes(Path.Combine(Application.persistentDataPath, "recording.dat")), File.ReadAllBytes(download));
    }

    [Fact]
    public void J14_RemoteUpdateDownloadsTheNewerScript()
    {
        GuestLogin("90000300");
        Until(Lobby + "BtnSetting");
        // From here switching account goes through the update server, which must leave the script
        // and at least four bundles in persistentDataPath.
        AppStart.isLocal = false;
        SwitchAccount(900);
        Assert.True(File.Exists(Path.Combine(Application.persistentDataPath, "hotfixproject.bytes")));
        Assert.True(Directory.GetFiles(Path.Combine(Application.persistentDataPath, "ab")).Length >= 4);
        // A bundle file lost after its update: the start shows the failure instead of hanging on the last step.
        string bundle = Path.Combine(Application.persistentDataPath, "ab", "hot_audiocommon.bytes");
        // Moved, not deleted, so it can be put back for the reload below.
        File.Move(bundle, bundle + ".away");
        GuestLogin("90000300");
        Until(Lobby + "BtnSetting");
        // This time the start must stop on the failure text for bundle 4 within 900 frames.
        SwitchAccount(900, "LoadingInfo \"关联资源 [4] 失败\"");
        File.Move(bundle + ".away", bundle);
        // With the bundle back, the start scene loaded again must reach the login screen.
        UnityEngine.SceneManagement.SceneManager.LoadScene("SceneInit");
        Until(Login + "btn_LoginVisit", 900);
    }

    [Fact]
    public void J15_BackKeyAsksBeforeExit()
    {
        // The back command must raise the exit question, and its Cancel must close it.
        Until("确定要退出游戏吗？", 300, "back");
        Assert.DoesNotContain("确定要退出游戏吗？", Do("click " + Dlg + "ButtonCancel"));
        // The exit question over the refresh question: its OK leaves the game and spends nothing on a refresh.
        GuestLogin("90000300");
        Until(Lobby + "BtnTiaoZhan");
        Until(Still, 600, "click " + Lobby + "BtnTiaoZhan");
        // Refresh asks its question first, and back then puts the exit question over it.
        Until("确定要退出游戏吗？", 300, "click Canvas/pnl_Game/BtnFresh", "back");
        // No loading dialog follows OK, so no refresh request was sent, and the game must be
        // quitting.
        Assert.DoesNotContain("Dlg_Loading", Do("click " + Dlg + "ButtonOK"));
        Assert.True(Application.isQuitting);
    }
}

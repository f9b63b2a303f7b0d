/*
 * Runs the online features against a separate game server process on a loopback port, with the
 * http_proxy variable pointing the game's requests at it. A module initializer picks the port once
 * per test run. Each test that needs the server calls GameServer.Start, and OnlineTests.Dispose
 * stops the server after every test, so each test begins with a fresh process. Scrambled and
 * OneTurnOff put the classic and 3M cubes into known states with fixed seeds, and Post sends the
 * form requests another player's device would send, so tests can seed or read server data
 * directly.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Runtime.CompilerServices;
using UnityEngine;
using Xunit;

// The game's server stand-in on a loopback port, which the standard http_proxy setting names; the setting is made
// before the tests' first request, as the README's command would make it.
public static class GameServer
{
    /// <summary>
    /// The single running server process, or null; Start stops any previous one first, so at most
    /// one runs.
    /// </summary>
    static Process server;

    /// <summary>
    /// Runs when the test assembly loads, before any test, so the proxy address is set before the
    /// game's first request.
    /// </summary>
    [ModuleInitializer]
    internal static void Setting()
    {
        // An http_proxy value that is already set is kept, along with the port it names.
        if (Environment.GetEnvironmentVariable("http_proxy") == null)
        {
            // Port 0 asks the OS for a free port; the listener is stopped straight away so the
            // server process can bind that port.
            TcpListener free = new TcpListener(IPAddress.Loopback, 0);
            free.Start();
            Environment.SetEnvironmentVariable("http_proxy", "http://127.0.0.1:" + ((IPEndPoint)free.LocalEndpoint).Port);
            free.Stop();
        }
    }

    public static void Start()
    {
        Stop();
        // The folder above the output directory is the build configuration, which is used to find
        // the server build of the same configuration.
        string config = new DirectoryInfo(AppContext.BaseDirectory).Parent.Name;
        string dll = Path.GetFullPath(Path.Combine(AppContext.BaseDirectory, "../../../../../stubs/GameServer/bin", config, "net10.0/GameServer.dll"));
        // The server's port is read back from the proxy URL, so the server and the game's requests
        // agree on it.
        string port = new Uri(Environment.GetEnvironmentVariable("http_proxy")).Port.ToString();
        server = Process.Start(new ProcessStartInfo("dotnet", "\"" + dll + "\" " + port) { RedirectStandardOutput = true });
        // Blocks until the first output line, so no request is sent before the server reports that
        // it is listening.
        Assert.StartsWith("GameServer listening", server.StandardOutput.ReadLine());
        // The rest of the output is drained in the background so that a full pipe cannot block the
        // server.
        System.Threading.Tasks.Task.Run(() => server.StandardOutput.ReadToEnd());
    }

    public static void Stop()
    {
        if (server != null)
        {
            // Kills the process and waits for it to exit, so the port is free before the next
            // Start.
            server.Kill();
            server.WaitForExit();
            server = null;
        }
    }
}

public class OnlineTests : IDisposable
{
    public void Dispose()
    {
        // Runs after every test in this class, so server data never carries over from one test to
        // the next.
        GameServer.Stop();
    }

    static void Scrambled(string save)
    {
        // A fixed seed before the scramble makes the shared cube identical from run to run.
        UnityEngine.Random.InitState(5);
        CubeGame.Start(save);
        CubeGame.Enter("M");
        CubeGame.Click("ReButton");
        CubeGame.Click("Start", 900);
        CubeGame.Click("Stop");
    }

    static int[] Ids()
    {
        // Piece ids of the classic cube in order, the form used here to compare two cubes.
        return BoxBase.Vb.AllEb.Select(eb => eb.id).ToArray();
    }

    [Fact]
    public void AskingForHelpSendsTheClassicCubesStateToTheServer()
    {
        GameServer.Start();
        Scrambled(CubeGame.NewSave());
        CubeGame.Click("AskHelp", 5);
        Assert.Equal(Vector3.zero, BoxBase.allGT.HRW.transform.localPosition);
        BoxBase.allGT.HRW.message.text = "help me";
        CubeGame.Click("SendHelp", 30);
        // After sending, no window remains open, and the message is also kept locally.
        Assert.False(BoxBase.isShowWindow);
        Assert.Equal("help me", PlayerPrefs.GetString("PLAYERHELPMESSAGE"));
        CubeGame.Click("HelpList", 30);
        Assert.Contains("有[ffff00]1[00ffff]位玩家", BoxBase.allGT.HRWC.ex1.text);
        Assert.Equal("help me", BoxBase.allGT.HRWC.UIWC.transform.GetChild(0).GetComponent<HelpRankingItemCntrol>().message.text);
    }

    [Fact]
    public void AnotherPlayersCubeIsLoadedFromTheHelpListAndTheListCloses()
    {
        GameServer.Start();
        Scrambled(CubeGame.NewSave());
        // The first player's piece ids, taken before the cube is shared.
        int[] shared = Ids();
        CubeGame.Click("AskHelp", 5);
        CubeGame.Click("SendHelp", 30);

        // A second, fresh save plays the other player against the same server.
        CubeGame.Start(CubeGame.NewSave());
        CubeGame.Enter("M");
        CubeGame.Click("HelpList", 30);
        CubeGame.Click("HelpWindow/List/Rows/0", 30);
        // Picking a row moves the list window to y 5000, out of view, and changes the start
        // button's label.
        Assert.Equal(new Vector3(0, 5000, 0), BoxBase.allGT.HRWC.transform.localPosition);
        Assert.Equal("下载", BoxBase.allGT.UL_Start.text);
        CubeGame.Click("Start", 30);
        Assert.Equal(shared, Ids());
        // The loaded ids are also written to PlayerPrefs, under one MCublId key per piece name.
        Assert.Equal(shared, BoxBase.Vb.AllEb.Select(eb => PlayerPrefs.GetInt("MCublId" + eb.name)).ToArray());
        Assert.Empty(Engine.Errors);
    }

    // The 3M cube, entered from the map and a quarter turn of its left layer away from solved.
    static inscube OneTurnOff(string save)
    {
        CubeGame.Start(save);
        // The same pans as NxNCubeTests.Pan(3): down to the N×N row, then across to the 3M area.
        Host.Execute("drag 0 1000");
        Engine.Run(60);
        Host.Execute("drag 1000 0");
        Engine.Run(60);
        CubeGame.Click("Map/3M/3M");
        inscube cube = BoxBase.Ac.NowInscube;
        cube.demo("x.0.'");
        Engine.Run(30);
        return cube;
    }

    // What another player's phone would have posted to the server.
    static string Post(string page, params string[] fields)
    {
        WWWForm form = new WWWForm();
        // Fields come as name, value pairs.
        for (int i = 0; i < fields.Length; i += 2)
        {
            form.AddField(fields[i], fields[i + 1]);
        }
        // Sent through the http_proxy setting, so it reaches the loopback server like the game's
        // own requests.
        WWW www = new WWW("http://rank.example/" + page, form);
        // Spins until the request completes, then returns the response body.
        while (!www.isDone)
        {
        }
        return www.text;
    }

    [Fact]
    public void SolvingAnNxNCubeUploadsItsScoreUnderTheSavedName()
    {
        GameServer.Start();
        OneTurnOff(CubeGame.NewSave());
        CubeGame.Click("3M/Matrix/3/before", 1);
        CubeGame.Click("ArrowButtons/Clockwise", 40);
        RandWindowControl window = BoxBase.allGT.RWC;
        Assert.Equal("1", window.score.text);
        // A score that is not yet on the server shows the no-rank text, with the rank block at y
        // -165.
        Assert.Equal("[00ffff]你当前魔方暂无排名", window.ex1.text);
        Assert.Equal(new Vector3(0, -165, 0), window.rand.localPosition);
        window.name.text = "Ann";
        window.message.text = "fast";
        CubeGame.Click("Upload", 5);
        // Upload keeps the name and message in PlayerPrefs as well as sending them.
        Assert.Equal("Ann", PlayerPrefs.GetString("PLAYERNAME"));
        Assert.Equal("fast", PlayerPrefs.GetString("PLAYERMESSAGE"));
        // Ranking 1 for 3M must list Ann with score 1, and a request with this device's key must
        // return a record with score 1.
        Assert.Contains("\"name\":\"Ann\",\"score\":\"1\"", Post("RankingDownloadM.php", "rank", "1", "cubecode", "3M"));
        Assert.Contains("\"score\":\"1\"", Post("RandUpdataM.php", "userkey", SystemInfo.deviceUniqueIdentifier, "cubecode", "3M", "Max", "Max"));
    }

    [Fact]
    public void TheRankingListShowsEachRankOrNoDataAndThePlayersOwnRank()
    {
        GameServer.Start();
        // Two players are posted before the client asks: Bo with 9 and this device with 12, so Bo
        // ranks first and this device second.
        Post("RandUpdataM.php", "name", "Bo", "message", "m", "score", "9", "state", "", "steps", "a;", "cubecode", "3M", "userkey", "other");
        Post("RandUpdataM.php", "name", "Me", "message", "m", "score", "12", "state", "", "steps", "a;", "cubecode", "3M", "userkey", SystemInfo.deviceUniqueIdentifier);
        OneTurnOff(CubeGame.NewSave());
        CubeGame.Click("RankList", 30);
        Transform rows = BoxBase.allGT.RankWC.UIWC.transform;
        Assert.Equal(-2, BoxBase.allGT.RankWC.UIWC.minIndex);
        Assert.Equal(new[] { "Bo", "Me", "" }, new[] { 0, 1, 2 }.Select(i => rows.GetChild(i).GetComponent<RankingItemCntrol>().name.text));
        Assert.Equal("No Data[ff0000]!", rows.GetChild(2).GetComponent<RankingItemCntrol>().message.text);
        Assert.Equal("[00ffff]你当前魔方排名是[ffff00]第2名", BoxBase.allGT.RankWC.ex1.text);
        CubeGame.Click("CloseRank", 1);
        Assert.Equal(new Vector3(0, 5000, 0), BoxBase.allGT.RankWC.transform.localPosition);
        // Closing empties the rows and hides the window at y 5000.
        Assert.Equal("", rows.GetChild(0).GetComponent<RankingItemCntrol>().name.text);
        Assert.False(BoxBase.isShowWindow);
    }

    [Fact]
    public void AnotherPlayersSolutionIsDownloadedAndReplayedUntilSolved()
    {
        GameServer.Start();
        inscube cube = OneTurnOff(CubeGame.NewSave());
        string turned = PlayerPrefs.GetString("3MSTATE");
        // Another player's record holds the turned state and the single solving move.
        Post("RandUpdataM.php", "name", "Cy", "message", "m", "score", "1", "state", turned, "steps", "x.0.`;", "cubecode", "3M", "userkey", "other");
        // Turning the cube back locally records the solved state, which is compared after the
        // replay.
        cube.demo("x.0.`");
        Engine.Run(30);
        string solved = PlayerPrefs.GetString("3MSTATE");
        CubeGame.Click("RankList", 30);
        CubeGame.Click("RankWindow/List/Rows/0", 30);
        Assert.Equal("下载", BoxBase.allGT.UL_Start.text);
        CubeGame.Click("Start", 30);
        // The download loads the other player's start state as this cube's initial state.
        Assert.Equal(turned, PlayerPrefs.GetString("3MINITSTATE"));
        CubeGame.Click("DemoButton", 1);
        // The demo first shows the solver's name, then after 60 frames the finished text, a step
        // count of 1 and the solved state.
        Assert.Equal("[00ffff]Cy", BoxBase.allGT.UL_StepName.text);
        Engine.Run(60);
        Assert.Equal("魔方完成", BoxBase.allGT.UL_StepName.text);
        Assert.Equal("1", BoxBase.allGT.UL_Step.text);
        Assert.Equal(solved, PlayerPrefs.GetString("3MSTATE"));
        Assert.Empty(Engine.Errors);
    }

    [Fact]
    public void WithTheServerStoppedEachWindowShowsItsNoAnswerText()
    {
        // No GameServer.Start here, and Dispose stopped the server after any earlier test, so
        // every request fails.
        OneTurnOff(CubeGame.NewSave());
        CubeGame.Click("3M/Matrix/3/before", 1);
        CubeGame.Click("ArrowButtons/Clockwise", 40);
        Assert.Equal("[00ffff]你当前魔方暂无排名", BoxBase.allGT.RWC.ex1.text);
        CubeGame.Click("CloseRand", 1);
        CubeGame.Click("RankList", 30);
        Assert.Equal("No Data[ff0000]!", BoxBase.allGT.RankWC.UIWC.transform.GetChild(0).GetComponent<RankingItemCntrol>().message.text);
        // With no data at all, minIndex is -1, against -2 when two rows were filled.
        Assert.Equal(-1, BoxBase.allGT.RankWC.UIWC.minIndex);
        CubeGame.Click("CloseRank", 1);
        CubeGame.Click("Back", 120);
        CubeGame.Click("Map/M/MCube", 120);
        CubeGame.Click("HelpList", 30);
        Assert.Equal("暂无玩家的魔方需要破解", BoxBase.allGT.HRWC.ex1.text);
        Assert.Equal("No Data[ff0000]!", BoxBase.allGT.HRWC.UIWC.transform.GetChild(0).GetComponent<HelpRankingItemCntrol>().message.text);
    }
}

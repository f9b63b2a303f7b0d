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
    static Process server;

    [ModuleInitializer]
    internal static void Setting()
    {
        if (Environment.GetEnvironmentVariable("http_proxy") == null)
        {
            TcpListener free = new TcpListener(IPAddress.Loopback, 0);
            free.Start();
            Environment.SetEnvironmentVariable("http_proxy", "http://127.0.0.1:" + ((IPEndPoint)free.LocalEndpoint).Port);
            free.Stop();
        }
    }

    public static void Start()
    {
        Stop();
        string config = new DirectoryInfo(AppContext.BaseDirectory).Parent.Name;
        string dll = Path.GetFullPath(Path.Combine(AppContext.BaseDirectory, "../../../../../stubs/GameServer/bin", config, "net10.0/GameServer.dll"));
        string port = new Uri(Environment.GetEnvironmentVariable("http_proxy")).Port.ToString();
        server = Process.Start(new ProcessStartInfo("dotnet", "\"" + dll + "\" " + port) { RedirectStandardOutput = true });
        Assert.StartsWith("GameServer listening", server.StandardOutput.ReadLine());
        System.Threading.Tasks.Task.Run(() => server.StandardOutput.ReadToEnd());
    }

    public static void Stop()
    {
        if (server != null)
        {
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
        GameServer.Stop();
    }

    static void Scrambled(string save)
    {
        UnityEngine.Random.InitState(5);
        CubeGame.Start(save);
        CubeGame.Enter("M");
        CubeGame.Click("ReButton");
        CubeGame.Click("Start", 900);
        CubeGame.Click("Stop");
    }

    static int[] Ids()
    {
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
        int[] shared = Ids();
        CubeGame.Click("AskHelp", 5);
        CubeGame.Click("SendHelp", 30);

        CubeGame.Start(CubeGame.NewSave());
        CubeGame.Enter("M");
        CubeGame.Click("HelpList", 30);
        CubeGame.Click("HelpWindow/List/Rows/0", 30);
        Assert.Equal(new Vector3(0, 5000, 0), BoxBase.allGT.HRWC.transform.localPosition);
        Assert.Equal("下载", BoxBase.allGT.UL_Start.text);
        CubeGame.Click("Start", 30);
        Assert.Equal(shared, Ids());
        Assert.Equal(shared, BoxBase.Vb.AllEb.Select(eb => PlayerPrefs.GetInt("MCublId" + eb.name)).ToArray());
        Assert.Empty(Engine.Errors);
    }

    [Fact]
    public void WithTheServerStoppedTheHelpListSaysNobodyIsWaiting()
    {
        CubeGame.Start(CubeGame.NewSave());
        CubeGame.Enter("M");
        CubeGame.Click("HelpList", 30);
        Assert.Equal("暂无玩家的魔方需要破解", BoxBase.allGT.HRWC.ex1.text);
        Assert.Equal("No Data[ff0000]!", BoxBase.allGT.HRWC.UIWC.transform.GetChild(0).GetComponent<HelpRankingItemCntrol>().message.text);
    }
}

// The start: the host's part that the engine plays on a phone. It builds a scene's objects as the game's scene holds
// them, then steps frames and takes typed commands, one a line (see Host.Execute).
using System;
using System.IO;
using UnityEngine;

public static class Program
{
    public static int Main(string[] args)
    {
        string scene = args.Length > 0 ? args[0] : "cube";
        Host.Settings(Environment.GetEnvironmentVariable("GAME_DATA") ?? Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "cubegame"),
            Environment.GetEnvironmentVariable("GAME_PLATFORM") ?? "Android");
        string seed = Environment.GetEnvironmentVariable("GAME_SEED");
        if (seed != null)
        {
            UnityEngine.Random.InitState(int.Parse(seed));
        }
        if (!Host.Load(scene))
        {
            Console.Error.WriteLine("usage: example cube|pop|pop-refill|blocks");
            return 1;
        }
        string line;
        while (!Application.HasQuit && (line = Console.ReadLine()) != null)
        {
            if (line.Trim() == "quit")
            {
                break;
            }
            Console.Write(Host.Execute(line));
        }
        PlayerPrefs.Save();
        return 0;
    }
}

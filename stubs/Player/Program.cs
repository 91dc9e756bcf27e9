// Stand-in for the Unity engine's player, the host's part only: it sets the application paths
// from its arguments, creates one GameObject holding the game's start component GameMain, and
// runs frames until --frames N or Ctrl+C.
//   Player [--data DIR] [--frames N]
using System;
using System.Diagnostics;
using System.Threading;
using UnityEngine;

public static class Program
{
    private const float FRAME_TIME = 1f / 30f;

    public static int Main(string[] args)
    {
        string dataPath = "data";
        int frames = -1;
        for (int i = 0; i + 1 < args.Length; i += 2)
        {
            if (args[i] == "--data")
            {
                dataPath = args[i + 1];
            }
            else if (args[i] == "--frames")
            {
                frames = int.Parse(args[i + 1]);
            }
            else
            {
                Console.Error.WriteLine("usage: Player [--data DIR] [--frames N]");
                return 2;
            }
        }

        EngineLoop.SetPaths(dataPath);
        new GameObject("GameMain").AddComponent<GameMain>();

        Stopwatch clock = Stopwatch.StartNew();
        for (int frame = 0; frame != frames; frame++)
        {
            EngineLoop.RunFrame(FRAME_TIME);
            int wait = (int)((frame + 1) * FRAME_TIME * 1000 - clock.ElapsedMilliseconds);
            if (wait > 0)
            {
                Thread.Sleep(wait);
            }
        }
        EngineLoop.Shutdown();
        return 0;
    }
}

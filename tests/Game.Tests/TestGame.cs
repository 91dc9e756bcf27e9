using System;
using System.IO;
using UnityEngine;

/// <summary>
/// What the tests share: a data folder of their own, the start through GameMain on it, and frames.
/// </summary>
internal static class TestGame
{
    /// <summary>
    /// A new data folder holding the files given as pairs: the path under the folder, then the text.
    /// </summary>
    internal static string Data(params string[] files)
    {
        string dir = Path.Combine(Path.GetTempPath(), "game-test-" + Guid.NewGuid().ToString("N"));
        Directory.CreateDirectory(dir);
        for (int i = 0; i < files.Length; i += 2)
        {
            string path = Path.Combine(dir, files[i]);
            Directory.CreateDirectory(Path.GetDirectoryName(path));
            File.WriteAllText(path, files[i + 1]);
        }
        return dir;
    }

    /// <summary>
    /// Resets the engine and starts GameMain on the data folder; GameMain wakes at once, and the
    /// caller runs the frames.
    /// </summary>
    internal static GameMain Start(string dataFolder)
    {
        EngineLoop.Reset();
        EngineLoop.SetPaths(dataFolder);
        return new GameObject("GameMain").AddComponent<GameMain>();
    }

    internal static void Frames(int count, float deltaTime)
    {
        for (int i = 0; i < count; i++)
        {
            EngineLoop.RunFrame(deltaTime);
        }
    }
}

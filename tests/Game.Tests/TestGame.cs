using System;
using System.IO;

/// <summary>
/// Starts the game as the player does: a fresh save folder under the temp path, or the given one
/// to resume its save, on a screen of that size. Returns the folder.
/// </summary>
public static class TestGame
{
    public static string Start(string dataPath = null, int width = 1080, int height = 1920)
    {
        if (dataPath == null)
        {
            dataPath = Path.Combine(Path.GetTempPath(), "game-test-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dataPath);
        }
        PlayerHost.Start(dataPath, width, height);
        return dataPath;
    }
}

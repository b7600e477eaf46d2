using System.IO;
using UnityEngine;

/// <summary>
/// Where the save lives. Init picks a folder under Application.persistentDataPath, creates it and
/// remembers the save file's path; UserData reads and writes its JSON through Load and Save.
/// </summary>
public static class GamePersist
{
    private const string SaveFolder = "Save";
    private const string SaveFileName = "UserData.json";

    private static string m_SavePath;

    /// <summary>
    /// Called again, it follows a changed persistentDataPath.
    /// </summary>
    public static void Init()
    {
        string folder = Path.Combine(Application.persistentDataPath, SaveFolder);
        Directory.CreateDirectory(folder);
        m_SavePath = Path.Combine(folder, SaveFileName);
    }

    /// <summary>
    /// The saved text, or null when there is no save yet.
    /// </summary>
    public static string Load()
    {
        if (!File.Exists(m_SavePath))
        {
            return null;
        }
        return File.ReadAllText(m_SavePath);
    }

    public static void Save(string text)
    {
        File.WriteAllText(m_SavePath, text);
    }
}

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
    /// Full path of the save file, set by Init.
    /// </summary>
    private static string SavePath
    {
        get
        {
            if (m_SavePath == null)
            {
                Init();
            }
            return m_SavePath;
        }
    }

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
        if (!File.Exists(SavePath))
        {
            return null;
        }
        return File.ReadAllText(SavePath);
    }

    /// <summary>
    /// Writes to a side file first and then moves it over the save, so a save cut short never
    /// leaves half a file behind.
    /// </summary>
    public static void Save(string text)
    {
        string temp = SavePath + ".tmp";
        File.WriteAllText(temp, text);
        File.Move(temp, SavePath, true);
    }
}

using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The game's tables. Each is a JSON file in Resources/Data holding {"items":[...]}, read as a
/// TextAsset through JsonUtility. Init loads them all again each time it is called.
/// </summary>
public class GameResInfo
{
    public static GameResInfo instance;

    /// <summary>
    /// 26 rows: row 0 is the balls panel's auto-attack row, rows 1 to 25 are the balls.
    /// </summary>
    public List<BallBodyData> BallBodyData;

    /// <summary>
    /// 5 rows, the prestige balls, unlocked at their needlevel.
    /// </summary>
    public List<BigBallBodyData> BigBallBodyData;

    /// <summary>
    /// The unit suffix of each factor-of-1000 step; step 0 has none.
    /// </summary>
    public List<CompanyData> CompanyData;

    /// <summary>
    /// Rows 0 auto attack, 1 speed, 2 revenue, 3 power; value is the boost's length in seconds.
    /// </summary>
    public List<GainInfo> GainInfo;

    /// <summary>
    /// 14 rows: 0 to 6 diamond packs, 7 to 9 fast cash for diamonds, 10 unused, 11 to 13
    /// permanent damage multipliers.
    /// </summary>
    public List<ShopInfo> ShopInfo;

    /// <summary>
    /// Cn and En text by key.
    /// </summary>
    public Dictionary<string, GameLanguageData> GameLanguageDataDIC;

    public static void Init()
    {
        GameResInfo info = new GameResInfo();

        info.BallBodyData = LoadTable<BallBodyData>("Data/BallBodyData");
        info.BigBallBodyData = LoadTable<BigBallBodyData>("Data/BigBallBodyData");
        info.CompanyData = LoadTable<CompanyData>("Data/CompanyData");
        info.GainInfo = LoadTable<GainInfo>("Data/GainInfo");
        info.ShopInfo = LoadTable<ShopInfo>("Data/ShopInfo");

        info.GameLanguageDataDIC = new Dictionary<string, GameLanguageData>();
        foreach (GameLanguageData data in LoadTable<GameLanguageData>("Data/GameLanguageData"))
        {
            info.GameLanguageDataDIC[data.id] = data;
        }

        instance = info;
    }

    private static List<T> LoadTable<T>(string path)
    {
        return JsonUtility.FromJson<DataTable<T>>(Resources.Load<TextAsset>(path).text).items;
    }

    /// <summary>
    /// JsonUtility reads no top-level array, so each file wraps its rows in "items".
    /// </summary>
    [System.Serializable]
    private class DataTable<T>
    {
        public List<T> items;
    }
}

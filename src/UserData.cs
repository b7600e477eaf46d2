using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The player's saved state. Numbers are a mantissa plus a unit step (each step is x1000), kept
/// as a pair of fields such as gold and goldIndex. Saved as JSON through GamePersist.
/// </summary>
[Serializable]
public class UserData
{
    /// <summary>
    /// Squares on the board; one saved HP each in currentSquareHPList.
    /// </summary>
    public const int SquareCount = 12;

    public static UserData instance;

    // Run
    public int level;
    public float gold;
    public int goldIndex;
    /// <summary>
    /// Gold collected on the board but not yet added to gold.
    /// </summary>
    public float currentCollect;
    public int currentCollectIndex;
    /// <summary>
    /// The balls' summed damage at the last pause; the offline reward multiplies it by the time away.
    /// </summary>
    public float _TotalDamage;
    public int _TotalDamageIndex;

    // Board
    /// <summary>
    /// Damage dealt on this level and the level's total HP. A _SquareTotalHP of 0 means the
    /// level's squares have not been started yet: the world gives them the level's full HP.
    /// </summary>
    public float _CurrentHitDamage;
    public int _CurrentHitDamageIndex;
    public float _SquareTotalHP;
    public int _SquareTotalHPIndex;
    public float m_BossHP;
    public int m_BossHPIndex;
    /// <summary>
    /// HP left on each square; 0 is a dead square.
    /// </summary>
    public List<float> currentSquareHPList;
    public List<int> currentSquareHPIndexList;

    // Balls
    public List<int> currentBallLevel;
    public List<float> currentBallDamage;
    public List<int> currentBallDamageIndex;
    public List<float> currentBallCost;
    public List<int> currentBallCostIndex;
    /// <summary>
    /// True: the ball is not owned yet.
    /// </summary>
    public List<bool> unlockBall;

    // Prestige balls
    public List<int> currentBigBallLevel;
    public List<float> currentBigBallDamage;
    public List<int> currentBigBallDamageIndex;
    public List<float> currentBigBallCost;
    public List<int> currentBigBallCostIndex;
    /// <summary>
    /// True: the prestige ball is not owned yet.
    /// </summary>
    public List<bool> unlockBigBall;
    public int m_PrestigeTipsIndex;

    // Diamonds and multiples
    public int gameGold;
    public int currentMultiple;
    public int temporaryMultiple;
    public bool removeADS;
    public int freeCount;
    public int currentfreeCount;
    public float freeRefreshTime;

    // Boosts, in seconds
    public float AutoATKTime;
    public float SpeedDoubleTime;
    public float RevenueDoubleTime;
    public float PowerDoubleTime;
    public float m_InComeDelay;

    // Settings and progress
    /// <summary>
    /// The last save time, as DateTime.Now.ToString() writes it.
    /// </summary>
    public string version;
    public bool firstGame;
    public int currentGameLanguage;
    public bool audio;
    public bool adoptTips;
    public int adoptTipsIndex;
    public int m_FirstDay;
    public int m_LockLevel;
    public bool InGooglePlay;
    public bool InGetEvaluat;
    public int gameTime;
    public int levelTime;

    /// <summary>
    /// Loads the save, or starts a new game when there is none. Needs GamePersist.Init and
    /// GameResInfo.Init first. Each call replaces instance.
    /// </summary>
    public static void Init()
    {
        string text = GamePersist.Load();
        if (text == null)
        {
            instance = new UserData();
            instance.CreateNewUserData();
        }
        else
        {
            instance = JsonUtility.FromJson<UserData>(text);
        }
    }

    /// <summary>
    /// Writes the whole state now; a later Init reads it back.
    /// </summary>
    public void SaveAsync()
    {
        GamePersist.Save(JsonUtility.ToJson(this));
    }

    /// <summary>
    /// Prestige: the run starts again from level 1 with no gold, no small balls and a fresh
    /// board. Diamonds, prestige balls, multiples, boosts, ads, settings and the tutorial stay.
    /// </summary>
    public void CreateNewGame()
    {
        level = 1;
        gold = 0;
        goldIndex = 0;
        currentCollect = 0;
        currentCollectIndex = 0;
        _TotalDamage = 0;
        _TotalDamageIndex = 0;
        levelTime = 0;

        ResetBoard();
        ResetBalls();
    }

    /// <summary>
    /// How many prestige balls are owned.
    /// </summary>
    public int GetPrestigeCount()
    {
        int count = 0;
        for (int i = 0; i < unlockBigBall.Count; i++)
        {
            if (!unlockBigBall[i])
            {
                count++;
            }
        }
        return count;
    }

    private void CreateNewUserData()
    {
        CreateNewGame();

        currentBigBallLevel = new List<int>();
        currentBigBallDamage = new List<float>();
        currentBigBallDamageIndex = new List<int>();
        currentBigBallCost = new List<float>();
        currentBigBallCostIndex = new List<int>();
        unlockBigBall = new List<bool>();
        foreach (BigBallBodyData row in GameResInfo.instance.BigBallBodyData)
        {
            currentBigBallLevel.Add(1);
            currentBigBallDamage.Add(row.damage);
            currentBigBallDamageIndex.Add(row.damageindex);
            currentBigBallCost.Add(row.cost);
            currentBigBallCostIndex.Add(row.costindex);
            unlockBigBall.Add(true);
        }

        version = DateTime.Now.ToString();
        firstGame = true;
        currentGameLanguage = (int)GameLanguage.En;
        audio = true;
        adoptTips = true;
        adoptTipsIndex = 0;
        m_FirstDay = DateTime.Now.Day;
        freeCount = 3;
        currentfreeCount = freeCount;
        freeRefreshTime = 0;
    }

    private void ResetBoard()
    {
        _CurrentHitDamage = 0;
        _CurrentHitDamageIndex = 0;
        _SquareTotalHP = 0;
        _SquareTotalHPIndex = 0;
        m_BossHP = 0;
        m_BossHPIndex = 0;
        currentSquareHPList = new List<float>();
        currentSquareHPIndexList = new List<int>();
        for (int i = 0; i < SquareCount; i++)
        {
            currentSquareHPList.Add(0f);
            currentSquareHPIndexList.Add(0);
        }
    }

    private void ResetBalls()
    {
        currentBallLevel = new List<int>();
        currentBallDamage = new List<float>();
        currentBallDamageIndex = new List<int>();
        currentBallCost = new List<float>();
        currentBallCostIndex = new List<int>();
        unlockBall = new List<bool>();
        foreach (BallBodyData row in GameResInfo.instance.BallBodyData)
        {
            currentBallLevel.Add(1);
            currentBallDamage.Add(row.damage);
            currentBallDamageIndex.Add(row.damageindex);
            currentBallCost.Add(row.cost);
            currentBallCostIndex.Add(row.costindex);
            unlockBall.Add(true);
        }
    }
}

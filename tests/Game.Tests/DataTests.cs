/*
 * Checks the save and the data tables without a scene. Each test gets its own empty save folder,
 * loads the tables and a new save, then sets UserData fields and calls its methods directly.
 * UserData.Init replaces the shared static instance, so the tests read UserData.instance again
 * after each Init. The tests pin the new-game values, the round trip through SaveAsync and Init,
 * what CreateNewGame resets and keeps, the prestige count, and that every text key the scripts ask
 * for has both language entries.
 */
using System;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    /// <summary>
    /// Save and tables: UserData, GamePersist and GameResInfo called directly on a fresh save
    /// folder, no scene.
    /// </summary>
    public class DataTests
    {
        public DataTests()
        {
            // xUnit builds a new class instance, and so runs this constructor, for every test; a
            // random folder each time keeps one test's save from being read by the next.
            Application.persistentDataPath = Path.Combine(Path.GetTempPath(), "DataTests-" + Guid.NewGuid().ToString("N"));
            GamePersist.Init();
            // The tables are loaded before UserData.Init because a new save takes its per-ball
            // lists and costs from them, as the first test checks.
            GameResInfo.Init();
            UserData.Init();
        }

        [Fact]
        public void NewGameStartsAtLevelOneWithTablesAndNoOwnedBalls()
        {
            UserData.instance.level = 9;
            // No file has been written in this folder, so Init drops the level 9 set above and
            // starts a new game.
            UserData.Init();
            UserData u = UserData.instance;
            GameResInfo res = GameResInfo.instance;

            Assert.Equal(1, u.level);
            Assert.Equal((0f, 0, 0), (u.gold, u.goldIndex, u.gameGold));
            Assert.True(u.firstGame && u.audio && u.adoptTips);
            Assert.Equal(0, u.adoptTipsIndex);
            // m_FirstDay holds the day of the month; version holds the start time as a DateTime
            // string.
            Assert.Equal(DateTime.Now.Day, u.m_FirstDay);
            Assert.True(Math.Abs((DateTime.Now - Convert.ToDateTime(u.version)).TotalSeconds) < 60);
            Assert.Equal((3, 3, 0f), (u.freeCount, u.currentfreeCount, u.freeRefreshTime));

            // 26 ball rows and 5 big balls. An unlock flag stays true while its ball is not owned
            // and turns false once the ball is owned; GetPrestigeCount counts the false ones.
            Assert.Equal((26, 26, 5), (res.BallBodyData.Count, u.unlockBall.Count, u.unlockBigBall.Count));
            Assert.All(u.unlockBall.Concat(u.unlockBigBall), notOwned => Assert.True(notOwned));
            Assert.All(u.currentBallLevel.Concat(u.currentBigBallLevel), level => Assert.Equal(1, level));
            Assert.Equal(res.BallBodyData.Select(r => r.cost), u.currentBallCost);
            Assert.Equal(res.BigBallBodyData.Select(r => r.damage), u.currentBigBallDamage);
            Assert.Equal(0, u.GetPrestigeCount());

            // A fresh level: no total HP yet, every square at 0.
            Assert.Equal(0f, u._SquareTotalHP);
            Assert.Equal(UserData.SquareCount, u.currentSquareHPList.Count);

            // The first ball is bought with the gold of one level-1 square; a tap deals its damage.
            int hpIndex;
            // GetLevelHP returns a mantissa and puts its step in hpIndex; each step is a factor of
            // 1000 (see MathfExpand in RulesTests).
            float hp = BlockParent.GetLevelHP(1, out hpIndex);
            Assert.Equal((1f, 0), (u.currentBallDamage[1], u.currentBallDamageIndex[1]));
            Assert.True(u.currentBallCostIndex[1] == 0 && u.currentBallCost[1] <= hp);
            // Costs are a mantissa and a step: 300 at step 0, then 1.8 at step 1, which is 1800,
            // six times 300. The next two rows go on by six, to 10.8 and 64.8 thousand.
            Assert.Equal(new[] { 300f, 1.8f, 10.8f, 64.8f }, res.BallBodyData.Skip(2).Take(4).Select(r => r.cost));
            Assert.Equal(new[] { 0, 1, 1, 1 }, res.BallBodyData.Skip(2).Take(4).Select(r => r.costindex));
            Assert.Equal(new[] { 30, 50, 75, 100, 150 }, res.BigBallBodyData.Select(r => r.needlevel));
            Assert.Equal((14, 4, ""), (res.ShopInfo.Count, res.GainInfo.Count, res.CompanyData[0].company));
        }

        [Fact]
        public void SaveThenInitRestoresTheWholeState()
        {
            UserData u = UserData.instance;
            u.level = 42;
            u.gold = 12.5f;
            u.goldIndex = 3;
            u.gameGold = 77;
            u.firstGame = false;
            u.unlockBall[4] = false;
            u.currentBallLevel[4] = 19;
            u.currentSquareHPList[2] = 123.25f;
            u.currentSquareHPIndexList[2] = 1;
            u._SquareTotalHP = 900f;
            u.version = DateTime.Now.AddHours(-2).ToString();
            // The JSON is taken before saving, so the reload is checked against this exact state.
            // That includes the two-hour-old version, which the load keeps rather than stamping it
            // anew.
            string saved = JsonUtility.ToJson(u);
            u.SaveAsync();

            // Init runs straight after SaveAsync, so the file must already be written by then.
            UserData.Init();

            // Init builds a new instance rather than refilling the old one, so a reference held
            // from before it goes stale.
            Assert.NotSame(u, UserData.instance);
            Assert.Equal(saved, JsonUtility.ToJson(UserData.instance));
            Assert.Equal(42, UserData.instance.level);
            Assert.Equal(123.25f, UserData.instance.currentSquareHPList[2]);
        }

        [Fact]
        public void CreateNewGameResetsTheRunAndKeepsTheRest()
        {
            UserData u = UserData.instance;
            u.level = 55;
            u.gold = u.currentCollect = u._TotalDamage = 4f;
            u.goldIndex = 2;
            u.unlockBall[3] = false;
            u.currentBallLevel[3] = 30;
            u.currentSquareHPList[0] = 40f;
            u._SquareTotalHP = 500f;
            u.gameGold = 120;
            u.unlockBigBall[0] = false;
            u.currentBigBallLevel[0] = 4;
            u.currentMultiple = 5;
            u.removeADS = true;
            u.currentGameLanguage = 0;
            u.audio = u.adoptTips = false;
            u.adoptTipsIndex = 5;

            // This resets the run: level, gold and its step, collected and total damage, the ball
            // rows back to not owned at level 1 and table cost, and the square HP. It keeps
            // diamonds, big balls, the multiple, ad removal and the settings.
            u.CreateNewGame();

            Assert.Equal(1, u.level);
            Assert.Equal((0f, 0, 0f, 0f), (u.gold, u.goldIndex, u.currentCollect, u._TotalDamage));
            Assert.True(u.unlockBall[3]);
            Assert.Equal(1, u.currentBallLevel[3]);
            Assert.Equal(GameResInfo.instance.BallBodyData[3].cost, u.currentBallCost[3]);
            Assert.All(u.currentSquareHPList, hp => Assert.Equal(0f, hp));
            Assert.Equal(0f, u._SquareTotalHP);

            Assert.Equal((120, false, 4, 5), (u.gameGold, u.unlockBigBall[0], u.currentBigBallLevel[0], u.currentMultiple));
            Assert.True(u.removeADS);
            Assert.False(u.audio || u.adoptTips);
            Assert.Equal((0, 5), (u.currentGameLanguage, u.adoptTipsIndex));
        }

        [Fact]
        public void PrestigeCountIsTheOwnedBigBalls()
        {
            UserData.instance.unlockBigBall[0] = false;
            UserData.instance.unlockBigBall[3] = false;

            // Two of the five big balls are marked owned, so the count is 2.
            Assert.Equal(2, UserData.instance.GetPrestigeCount());
        }

        [Fact]
        public void EveryTextTheScriptsAskForExistsInBothLanguages()
        {
            DirectoryInfo dir = new DirectoryInfo(AppContext.BaseDirectory);
            // Walks up from the test output folder to the one that holds src/Game.csproj.
            while (!File.Exists(Path.Combine(dir.FullName, "src", "Game.csproj")))
            {
                dir = dir.Parent;
            }
            // Only keys passed as string literals straight to GetGameLanguageText are found; a key
            // built at run time or passed in a variable goes unchecked.
            string[] keys = Directory.GetFiles(Path.Combine(dir.FullName, "src"), "*.cs", SearchOption.AllDirectories)
                .SelectMany(file => Regex.Matches(File.ReadAllText(file), "GetGameLanguageText\\(\"([^\"]*)\"\\)"))
                .Select(match => match.Groups[1].Value)
                .Distinct()
                .ToArray();

            // This floor guards the scan itself: with no matches, Assert.All over an empty array
            // would pass.
            Assert.True(keys.Length >= 38);
            Assert.All(keys, key =>
            {
                // The key is the assert message, so a failure names the missing text.
                Assert.True(GameResInfo.instance.GameLanguageDataDIC.ContainsKey(key), key);
                Assert.False(string.IsNullOrEmpty(GameResInfo.instance.GameLanguageDataDIC[key].Cn), key);
                Assert.False(string.IsNullOrEmpty(GameResInfo.instance.GameLanguageDataDIC[key].En), key);
            });
        }
    }
}

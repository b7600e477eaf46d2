/*
 * Plays the whole game through PlayerHost's text commands, one part of play per test.
 * TestGame.Start boots the game on a save folder. Do runs a command that must answer with empty
 * text, and Send delivers an ad message as the Android side would. Show, Text, Active and
 * Interactable read a UI part back. UserData.instance, Time.timeScale and the recorded Android
 * calls are statics shared with the game, so tests set game fields between commands and read them
 * back afterwards. Time away is made by back-dating the saved stamp, or Data.version, before a
 * start or resume, and Dispose deletes every save folder a test used.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.Json.Nodes;
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    /// <summary>
    /// The game started as the player does, one test a part of play, driven through
    /// PlayerHost's input commands, checked on what the screen shows or the save holds.
    /// </summary>
    public class TimeAndPromptsTests : IDisposable
    {
        const string Mask = "Canvas/CollectMask/GoldCollectPanel/";
        const string Guide = "Canvas/UIGuide(Clone)/Panel/";
        const string Eval = "Canvas/EvaluatePanel/";
        const string Diamonds = "Canvas/CollectMask/DiamondsPanel/DiamondsText";
        /// <summary>
        /// Messages as the Android side sends them. Going by the tests below, msgType 0 reports
        /// whether an ad is ready, 1 gives a watched ad's reward and 2 a play status; adType 2 is
        /// the video, 1 the interstitial and 0 the banner.
        /// </summary>
        const string VideoReady = "{\"msgType\":0,\"adType\":2,\"hasAd\":1}";
        const string VideoWatched = "{\"msgType\":1,\"adType\":2,\"reward\":1}";

        /// <summary>
        /// Each folder a test starts, listed once even when restarted, so Dispose can delete them
        /// all.
        /// </summary>
        readonly List<string> m_Folders = new List<string>();

        /// <summary>
        /// Read anew on each use because UserData.Init replaces the instance, so a reference kept
        /// across a restart would go stale.
        /// </summary>
        static UserData Data => UserData.instance;
        /// <summary>
        /// Calls the game made through AndroidJavaObject, kept as text such as showAds followed by
        /// its JSON.
        /// </summary>
        static List<string> Android => AndroidJavaObject.Calls;

        public void Dispose()
        {
            m_Folders.ForEach(f => Directory.Delete(f, true));
        }

        string Start(string folder = null, int width = 1080, int height = 1920)
        {
            // With no folder a new save is begun; passing a folder used before restarts the game
            // on that save.
            folder = TestGame.Start(folder, width, height);
            if (!m_Folders.Contains(folder))
            {
                m_Folders.Add(folder);
            }
            return folder;
        }

        /// <summary>
        /// PlayerHost.Run answers with empty text on success; any other text fails the test and
        /// shows that text in the failure.
        /// </summary>
        static void Do(string command) => Assert.Equal("", PlayerHost.Run(command));

        static void Send(string json) => Do("send UnityADSClass receivedAdMsg " + json);

        static string Show(string path) => PlayerHost.Run("show " + path);

        /// <summary>
        /// Empty when the part shows no text attribute.
        /// </summary>
        static string Text(string path) => Regex.Match(Show(path), " text=\"(.*)\"").Groups[1].Value;

        /// <summary>
        /// The part itself and all of its parents must be active.
        /// </summary>
        static bool Active(string path) => Show(path).StartsWith(path + ": active") && !Show(path).Contains("(parent inactive)");

        /// <summary>
        /// Relies on interactable= being the last field of the show line.
        /// </summary>
        static bool Interactable(string path) => Show(path).EndsWith("interactable=True");

        /// <summary>
        /// The path of one item in a bottom panel's list, picked by row as BottomItem(Clone)[row],
        /// and of a part inside that item.
        /// </summary>
        static string Row(string panel, int row, string part = "ItemButton") =>
            "Canvas/BottomPanel/Content/" + panel + "/Scroll View/Viewport/Content/BottomItem(Clone)[" + row + "]/" + part;

        // Game seconds at the game's top speed step (x3), 20 frames a second.
        static void Seconds(int seconds)
        {
            Time.timeScale = 3;
            // Seconds(58) runs 1160 frames. The scale goes back to 1 afterwards so later waits run
            // at normal speed.
            PlayerHost.Run("frames " + seconds * 20);
            Time.timeScale = 1;
        }

        // As the README's example: tap a square until it breaks, collect its gold, buy ball row 1.
        static void BuyFirstBall()
        {
            // One tap takes square 1 from 5 HP to 4 in the boosts test, so five taps break it.
            for (int i = 0; i < 5; i++)
            {
                Do("tap WorldRoot/Slot_1/Square");
            }
            // The top collect opens the award tip, and the tip's own collect pays the gold that
            // buys row 1.
            Do("click Canvas/TopPanel/CollectButton");
            Do("click Canvas/UIAwardTip/CollectButton");
            Do("click " + Row("BallPanel", 1));
            Assert.Single(GameMain.worldRoot._CurrentBallList, b => b != null);
        }

        // Taps every square until it breaks; the next second's tick levels up.
        static void ClearLevel()
        {
            for (int i = 0; i < UserData.SquareCount; i++)
            {
                // At most 10 taps per square keeps the loop bounded.
                for (int t = 0; t < 10 && !GameMain.worldRoot._squareParent[i]._IsDie; t++)
                {
                    Do("tap WorldRoot/Slot_" + i + "/Square");
                }
            }
            Do("wait 1.5");
        }

        // The player stays away: the save's time stamp goes back by that many seconds.
        static void StayAway(string folder, int seconds)
        {
            // Used after pause and quit, when the save is on disk, and before Start reads it;
            // version is the stamp the game takes as the time it last ran.
            string path = Path.Combine(folder, "Save", "UserData.json");
            JsonNode save = JsonNode.Parse(File.ReadAllText(path));
            save["version"] = DateTime.Now.AddSeconds(-seconds).ToString();
            File.WriteAllText(path, save.ToJsonString());
        }

        [Fact]
        public void OfflineRewardOpensAndPays()
        {
            string folder = Start();
            BuyFirstBall();
            Do("pause");
            Do("quit");
            StayAway(folder, 60);
            Start(folder);

            // Ball damage 1, twice a second for 60 s, counted up over 3 s; collect waits for it.
            float total = Data._TotalDamage;
            // 60 s, two hits a second, damage 1: 120. The range allows for frames at the edges.
            Assert.InRange(total, 119f, 125f);
            Assert.True(Active("Canvas/CollectMask"));
            // Back from 10 s away with the reward still on screen, it is not scaled again.
            Data.version = DateTime.Now.AddSeconds(-10).ToString();
            Do("focus");
            Assert.Equal(total, Data._TotalDamage);
            // 1.5 s into the 3 s count-up the text is part way and collect is still off.
            Do("wait 1.5");
            Assert.InRange(float.Parse(Text(Mask + "GoldText")), 1f, total - 1f);
            Assert.False(Interactable(Mask + "CollectButton"));
            Do("wait 2");
            // 3.5 s in all, so the count has finished on the whole total.
            Assert.Equal(total.ToString("0"), Text(Mask + "GoldText"));
            float gold = Data.gold;
            Do("click " + Mask + "CollectButton");
            Assert.Equal(gold + total, Data.gold, 3);
            Assert.False(Active("Canvas/CollectMask"));

            // Next time: double by a video, which offers x2 or x5; x5 by a second video.
            Do("pause");
            Do("quit");
            StayAway(folder, 60);
            Start(folder);
            total = Data._TotalDamage;
            gold = Data.gold;
            Send(VideoReady);
            Do("wait 3");
            Do("click " + Mask + "DoubleGoldButton");
            Assert.Contains("showAds {\"adType\":2,\"adPlace\":-1}", Android);
            Send(VideoWatched);
            Assert.False(Active("Canvas/CollectMask"));
            Do("wait 2");
            Assert.Equal((total * 2).ToString("0"), Text("Canvas/FiveCollectMask/GoldText"));
            Send(VideoReady);
            Do("click Canvas/FiveCollectMask/FiveCollectButton");
            Send(VideoWatched);
            // The x2 was not paid on its own: the gold ends at the starting gold plus five times
            // the total, not seven.
            Assert.Equal(gold + 5 * total, Data.gold, 3);
            Assert.False(Active("Canvas/FiveCollectMask"));
        }

        [Fact]
        public void TimedBoostsTickEachSecondAndTheBoardGoesIntoTheSave()
        {
            Start();
            Data.AutoATKTime = Data.SpeedDoubleTime = Data.PowerDoubleTime = Data.m_InComeDelay = Data.freeRefreshTime = 100;
            Data.currentfreeCount = 0;
            Do("tap WorldRoot/Slot_1/Square");
            Do("wait 2");

            float[] timers = { Data.AutoATKTime, Data.SpeedDoubleTime, Data.PowerDoubleTime, Data.m_InComeDelay, Data.freeRefreshTime };
            Assert.All(timers, t => Assert.Equal(99f, t));
            // 99 s is shown as hours:minutes:seconds without padding.
            Assert.Equal("Time 0:1:39", Text(Row("BallPanel", 0, "DamageText")));
            Assert.Equal("Time 0:1:39", Text(Row("GainPanel", 4, "DamageText")));
            Assert.Equal("0:1:39", Text(Row("GainPanel", 0, "ItemButton/Text")));
            Assert.Equal("0:1:39", Text(Row("ShopPanel", 1, "ItemButton/Text")));
            // The one tap took square 1 from 5 HP to 4.
            Assert.Equal(4f, Data.currentSquareHPList[1]);
            Assert.Equal(1f, Data._CurrentHitDamage);

            Do("wait 1");
            Assert.Equal(98f, Data.SpeedDoubleTime);
            Assert.Equal("0:1:38", Text(Row("GainPanel", 0, "ItemButton/Text")));

            // The revenue boost ticks too, and keeps the multiple it shares once power is over.
            (Data.PowerDoubleTime, Data.RevenueDoubleTime, Data.temporaryMultiple) = (0, 10, 1);
            Do("wait 1");
            Assert.Equal((9f, 1), (Data.RevenueDoubleTime, Data.temporaryMultiple));
        }

        [Fact]
        public void SaveAndResumeRestoreTheRunAndTakeTheTimeAwayOffTheBoosts()
        {
            string folder = Start();
            BuyFirstBall();
            Data.level = 4;
            Data.gold = 123;
            // 600 s each; after 2 s of play and 60 s away they should be near 538 s.
            Data.AutoATKTime = Data.SpeedDoubleTime = Data.RevenueDoubleTime = Data.PowerDoubleTime = Data.m_InComeDelay = 600;
            Do("wait 2");
            Do("pause");
            // Pause has written the save with the current time.
            string stamp = JsonNode.Parse(File.ReadAllText(Path.Combine(folder, "Save", "UserData.json")))["version"].ToString();
            Assert.InRange((DateTime.Now - DateTime.Parse(stamp)).TotalSeconds, 0, 5);
            Do("quit");
            // Copied after quit, this is the board as saved, to compare with the squares after the
            // restart.
            List<float> hp = new List<float>(Data.currentSquareHPList);
            StayAway(folder, 60);
            Start(folder);

            Assert.Equal("4 Level", Text("Canvas/TopPanel/LevelText"));
            Assert.Equal("123", Text("Canvas/TopPanel/AssetsText"));
            Assert.Contains("1 children", PlayerHost.Run("list WorldRoot/BallList"));
            Assert.NotNull(GameMain.worldRoot._CurrentBallList[1]);
            Assert.Equal(hp, GameMain.worldRoot._squareParent.Select(s => s._CurrentHP));
            // Square 1 broke in BuyFirstBall and is still broken after the restart.
            Assert.False(Active("WorldRoot/Slot_1/Square"));
            float[] timers = { Data.AutoATKTime, Data.SpeedDoubleTime, Data.RevenueDoubleTime, Data.PowerDoubleTime, Data.m_InComeDelay };
            // 600 − 2 − 60 = 538; the range allows for frame timing at the edges.
            Assert.All(timers, t => Assert.InRange(t, 535f, 540.5f));
        }

        [Fact]
        public void FloatingBonusAppearsAfterAMinuteAndPaysDamageTimes300()
        {
            Start();
            BuyFirstBall();
            Data.level = 16;
            Send(VideoReady);
            Seconds(58);
            Assert.False(Active("Canvas/FloatReward"));
            // Not shown at 58 s but shown at 61 s, so the bonus comes at about one minute.
            Seconds(3);
            Assert.True(Active("Canvas/FloatReward"));

            // Tapping it opens the bonus panel (UiPartsTests): damage 1 x 300. With no interstitial
            // ready, collect pays it at once.
            Do("click Canvas/FloatReward");
            Assert.Equal("300", Text("Canvas/RewardPanel/AddGoldText"));
            float gold = Data.gold;
            Do("click Canvas/RewardPanel/CollectButton");
            Assert.Equal(gold + 300f, Data.gold);
            Assert.False(Active("Canvas/RewardPanel"));
            // No showAds call at all, so this collect went through no ad.
            Assert.DoesNotContain(Android, c => c.StartsWith("showAds"));

            // The next bonus's free x2 by video ad pays nothing while the ad shows, then exactly
            // twice the bonus.
            Seconds(61);
            Do("click Canvas/FloatReward");
            gold = Data.gold;
            Do("click Canvas/RewardPanel/PlayADSButton");
            Assert.Contains(Android, c => c.StartsWith("showAds") && c.Contains("\"adType\":2"));
            Assert.Equal(gold, Data.gold);
            Send(VideoWatched);
            Assert.Equal(gold + 600f, Data.gold);
        }

        [Fact]
        public void TutorialLeadsFromCollectToLevelUpToTheTargetToTheBuff()
        {
            Start();
            Assert.True(Active("Canvas/TopMask") && Active("Canvas/BottomMask"));
            Assert.Equal("Hold", Text("WorldRoot/Slot_0/Square/HPText"));
            ClearLevel();

            // Level 2: the guide's collect button over the real one, the tip pointing at it.
            Assert.True(Active(Guide + "TopPanel/CollectButton"));
            Assert.True(Active("Canvas/Tips"));
            Do("click " + Guide + "TopPanel/CollectButton");
            // Collecting the first cleared level gives 60 gold here.
            Assert.Equal(60f, Data.gold);
            Assert.True(Active(Guide + "BottomPanel/LevelUpButton"));
            Do("click " + Guide + "BottomPanel/LevelUpButton");
            Assert.NotNull(GameMain.worldRoot._CurrentBallList[1]);
            Assert.False(Active("Canvas/TopMask") || Active("Canvas/BottomMask") || Active(Guide));

            // The tip marks the first live square with the hold text and ring until it breaks.
            Assert.True(Active("Canvas/Tips/AnimText") && Active("Canvas/Tips/AnimQuanQuan"));
            // Taps until the tip step moves past 3, at most 20 times. The answer from Run is not
            // checked here, unlike in Do.
            for (int t = 0; t < 20 && Data.adoptTipsIndex == 3; t++)
            {
                PlayerHost.Run("tap WorldRoot/Slot_0/Square");
            }
            Assert.False(Active("Canvas/Tips/AnimText") || Active("Canvas/Tips/AnimQuanQuan"));

            // The buff step: the tip and the guide's button lead to the boosters tab, then to its
            // buff button; the buff ends the tutorial.
            Assert.Equal(GameMain.uiMain.m_GainToggle.position, GameMain.uiMain.m_Tips.transform.position);
            Do("click " + Guide + "BottomPanel/GainButton");
            Assert.True(Active("Canvas/BottomPanel/Content/GainPanel"));
            Do("click " + Guide + "BottomPanel/GainBuffButton");
            // The buff sets power double to the fourth gain row's value and the multiple to 1.
            Assert.Equal(GameResInfo.instance.GainInfo[3].value, Data.PowerDoubleTime);
            Assert.Equal(1, Data.temporaryMultiple);
            Assert.False(Data.adoptTips || Active("Canvas/Tips") || Active(Guide));
        }

        // A level-up after the session's first 180 s from level 11 opens the prompt.
        void OpenRatingPrompt()
        {
            // The time passes before the level is set, so clearing the level-11 board after 180 s
            // of session levels up to 12.
            Start();
            Seconds(180);
            Data.level = 11;
            ClearLevel();
            Assert.True(Active("Canvas/EvaluatePanel"));
        }

        [Fact]
        public void RatingPromptPaysForASuggestionAndForFiveStarsOnReturn()
        {
            OpenRatingPrompt();
            Assert.Equal("what do you think of our game?", Text(Eval + "ContentText"));
            Assert.False(Active(Eval + "ContinueButton"));
            // Two stars mark stars 1 and 2 only; continue appears once a star is picked.
            Do("click " + Eval + "Stars/Star_2");
            Assert.True(Active(Eval + "Stars/Star_2/StarsMask"));
            Assert.False(Active(Eval + "Stars/Star_3/StarsMask"));
            Do("click " + Eval + "ContinueButton");
            Assert.True(Active(Eval + "SuggestPanel"));
            // Two stars lead to the suggestion form. Sending it pays 10 diamonds and opens no URL.
            Do("click " + Eval + "SuggestPanel/SendButton");
            Assert.False(Active("Canvas/EvaluatePanel"));
            Assert.Equal("10", Text(Diamonds));
            Assert.Equal(10, Data.gameGold);
            Assert.Empty(Application.OpenedURLs);

            // OpenRatingPrompt starts a new save, so the 10 diamonds from the first round are
            // gone.
            OpenRatingPrompt();
            Do("click " + Eval + "Stars/Star_4");
            Do("click " + Eval + "ContinueButton");
            Assert.Contains("play.google.com/store/apps/details", Assert.Single(Application.OpenedURLs));
            Assert.True(Active(Diamonds));
            // Four stars open the store page instead; the 20 diamonds are shown at once but not
            // yet paid.
            Assert.Equal("20", Text(Diamonds));
            Assert.Equal(0, Data.gameGold);

            // A minute in the store: the +20 diamonds are paid on return.
            Do("pause");
            Data.version = DateTime.Now.AddSeconds(-60).ToString();
            Do("resume");
            Assert.Equal(20, Data.gameGold);
            Assert.Equal("20", Text("Canvas/TopPanel/GameGold/Text"));
        }

        [Fact]
        public void AdBridgeFollowsAndroidsMessages()
        {
            Start();
            string[] adButtons = { Row("GainPanel", 0), Row("GainPanel", 4), Row("BallPanel", 0), Row("ShopPanel", 1) };
            Send(VideoReady);
            // A video reported ready makes every ad button interactable; hasAd 0 turns them all
            // off.
            Assert.All(adButtons, b => Assert.True(Interactable(b)));
            Send("{\"msgType\":0,\"adType\":2,\"hasAd\":0}");
            Assert.All(adButtons, b => Assert.False(Interactable(b)));

            // From level 11 the offline reward is collected through an interstitial (ad place 2).
            Data.level = 11;
            Data._TotalDamage = 1;
            Do("pause");
            // Back-dating version while paused makes the resume see 60 s away.
            Data.version = DateTime.Now.AddSeconds(-60).ToString();
            Send("{\"msgType\":0,\"adType\":1,\"hasAd\":1}");
            Do("resume");
            Assert.True(Active("Canvas/CollectMask"));
            // The count-up has to finish before collect can be clicked.
            Do("wait 3");
            Do("click " + Mask + "CollectButton");
            Assert.Equal("showAds {\"adType\":1,\"adPlace\":2}", Android.Last());
            // msgType 2 with adPlayStatus 1 marks the interstitial as playing; the reward message
            // after it pays and closes the panel.
            Send("{\"msgType\":2,\"adType\":1,\"adPlayStatus\":1,\"adPlatform\":3}");
            Assert.True(UnityADSClass.m_Instance.m_ADSPlaying);
            float total = Data._TotalDamage;
            Send("{\"msgType\":1,\"adType\":1,\"reward\":1}");
            // A new game starts with 0 gold, so the gold is now the whole offline total.
            Assert.Equal(total, Data.gold);
            Assert.False(Active("Canvas/CollectMask") || UnityADSClass.m_Instance.m_ADSPlaying);

            // A banner reported ready is shown, once (the game's 5 s banner check finds it used).
            Android.Clear();
            // The list was just cleared, so only the banner's calls are counted.
            Send("{\"msgType\":0,\"adType\":0,\"hasAd\":1}");
            Do("wait 5");
            Assert.Equal(new[] { "showAds {\"adType\":0,\"adPlace\":1}" }, Android.Where(c => c.StartsWith("showAds")));

            Do("send UnityADSClass OpenDeBug 1");
            Assert.True(DeBug.m_OpenDeBug);
            Do("send UnityADSClass OpenDeBug 0");
            Assert.False(DeBug.m_OpenDeBug);
        }

        [Fact]
        public void DeveloperButtonsSpeedUpAddGoldAndAddLevels()
        {
            Start();
            const string dev = "Canvas/DeveloperModePanel/";
            List<float> scales = new List<float>();
            for (int i = 0; i < 3; i++)
            {
                Do("click " + dev + "TimeScaleButton");
                scales.Add(Time.timeScale);
            }
            // Each click steps the scale from x1 to x2 to x3 and back to x1.
            Assert.Equal(new[] { 2f, 3f, 1f }, scales);

            Do("click " + dev + "AddGoldButton");
            // Added to a new game's 0 gold.
            Assert.Equal(500f, Data.gold);

            // Three times +10 levels reach the first prestige row's level 30.
            Assert.False(Interactable(Row("PrestigePanel", 0)));
            for (int i = 0; i < 3; i++)
            {
                Do("click " + dev + "AddLevelButton");
            }
            // From level 1, three clicks reach 31.
            Assert.Equal(31, Data.level);
            Assert.True(Interactable(Row("PrestigePanel", 0)));
        }

        [Fact]
        public void FpsReadoutAndCounterCount60FramesASecond()
        {
            Start();
            // An inspector switch in the editor.
            GameController.instance.m_ShowFPS = true;
            // Just over a second, so the readout has measured a full second.
            Do("wait 1.1");
            // At 60 frames a second a frame takes 1000/60 = 16.7 ms.
            Assert.Matches(@"^Delay：16.7 ms; FPS: 60$", Text("Canvas/FPSText"));

            FPSCounter counter = new FPSCounter();
            for (int i = 0; i < 30; i++)
            {
                // One frame for each counter Update, 30 in all.
                Do("frames 1");
                counter.Update();
            }
            Assert.InRange(counter.fps, 59, 61);
        }

        [Fact]
        public void CollectedGoldIsShownWithItsUnit()
        {
            // The rules themselves are in GameRulesTests; here 800 gold and 700 collected.
            Start();
            Data.gold = 800;
            GameMain.instance._CurrentGold = 700;
            Do("click Canvas/TopPanel/CollectButton");
            Do("click Canvas/UIAwardTip/CollectButton");
            // 3.5 s lets the gold count finish.
            Do("wait 3.5");
            // 800 + 700 = 1500, shown as 1.50K: two decimals and K for the thousands step.
            Assert.Equal("1.50K", Text("Canvas/TopPanel/AssetsText"));
        }

        /// <summary>
        /// The guide's parts are included so the test also checks that the guide moves with the
        /// panels.
        /// </summary>
        static readonly string[] FitParts = { "TopPanel", "CenterPanel", "BottomPanel", "UIGuide(Clone)/Panel/TopPanel", "UIGuide(Clone)/Panel/BottomPanel/LevelUpButton" };

        /// <summary>
        /// Two entries per part, anchoredPosition then sizeDelta, in FitParts order; the expected
        /// array below pairs with them.
        /// </summary>
        static List<Vector2> Layout() => FitParts.Select(p => GameObject.Find("Canvas").transform.Find(p).GetComponent<RectTransform>())
            .SelectMany(r => new[] { r.anchoredPosition, r.sizeDelta }).ToList();

        [Fact]
        public void TallScreenMovesThePanelsAndSelfAdaptionFitsItsCollider()
        {
            Start();
            List<Vector2> common = Layout();
            // 1080 × 2160 is taller than the 1080 × 1920 default, and that selects the all-screen
            // layout.
            Start(null, 1080, 2160);
            Assert.Equal(ResolvingPowerType.AndroidAllScreen, GameMain.instance.m_ResLvingPowerType);

            // Per part: the y move and the height change.
            float[] expected = { -50, 100, -25, -150, 25, 50, -50, 100, 25, 0 };
            List<Vector2> tall = Layout();
            Assert.Equal(expected, tall.Select((v, i) => v.y - common[i].y));
            // No part moves sideways.
            Assert.All(tall.Select((v, i) => v.x - common[i].x), dx => Assert.Equal(0f, dx));

            // SelfAdaption has fitted a wall's collider to its rect.
            GameObject wall = GameObject.Find("WorldRoot").transform.Find("WallTop").gameObject;
            Assert.Equal(wall.GetComponent<RectTransform>().sizeDelta, wall.GetComponent<BoxCollider2D>().size);
        }
    }
}

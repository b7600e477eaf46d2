using System;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    // A fresh game started as the player does, one test a part of play, driven by
    // PlayerHost's input commands, checked on what the screen shows or the save holds.
    public class BoardAndPanelsTests : IDisposable
    {
        const string Panels = "Canvas/BottomPanel/Content/";
        const string Tabs = "Canvas/BottomPanel/BottomToggle/";
        const string Collect = "Canvas/TopPanel/CollectButton";
        const string VideoReady = "send UnityADSClass receivedAdMsg {\"msgType\":0,\"adType\":2,\"hasAd\":1}";
        const string VideoWatched = "send UnityADSClass receivedAdMsg {\"msgType\":1,\"adType\":2,\"reward\":1}";

        readonly string m_Folder = TestGame.Start();

        UserData Data => UserData.instance;
        WorldRoot World => GameMain.worldRoot;

        public void Dispose() => Directory.Delete(m_Folder, true);

        static string Row(string panel, int row, string part = "ItemButton") =>
            Panels + panel + "/Scroll View/Viewport/Content/BottomItem(Clone)[" + row + "]/" + part;

        // An input command; it must show nothing (no exception, missing or inactive object).
        static void Do(string command) => Assert.Equal("", PlayerHost.Run(command));

        static string Show(string path) => PlayerHost.Run("show " + path);

        // The text shown at path, a line break as "\n".
        static string Text(string path) => Regex.Match(Show(path), " text=\"(.*)\"").Groups[1].Value;

        static bool Active(string path) => Show(path).StartsWith(path + ": active") && !Show(path).Contains("(parent inactive)");

        static bool Interactable(string path) => Show(path).EndsWith("interactable=True");

        static int Children(string path) => int.Parse(Regex.Match(PlayerHost.Run("list " + path), @": (\d+) children").Groups[1].Value);

        // Gold in the save; the rows redraw as the player leaves the tab and opens it again.
        void SetGold(float gold, int index = 0, string tab = "BallToggle")
        {
            (Data.gold, Data.goldIndex) = (gold, index);
            Do("click " + Tabs + (tab == "GainToggle" ? "ShopToggle" : "GainToggle"));
            Do("click " + Tabs + tab);
        }

        static void Tap(string square, int times = 1)
        {
            for (int i = 0; i < times; i++)
            {
                Do("tap WorldRoot/" + square + "/Square");
            }
        }

        // Buys ball row 1 (3 gold) by click.
        void BuyFirstBall()
        {
            SetGold(3);
            Do("click " + Row("BallPanel", 1));
        }

        // Android reports a video ready, the player clicks the ad button, Android is asked to show
        // it, and the video is watched to the end.
        static void WatchVideoFor(string button, Action whileShown = null)
        {
            Do(VideoReady);
            AndroidJavaObject.Calls.Clear();
            Do("click " + button);
            Assert.Contains(AndroidJavaObject.Calls, c => c.StartsWith("showAds") && c.Contains("\"adType\":2"));
            whileShown?.Invoke();
            Do(VideoWatched);
        }

        [Fact]
        public void StartBuildsNewGame()
        {
            string[] panels = { "GainPanel", "BallPanel", "PrestigePanel", "ShopPanel", "SettingPanel" };
            Assert.Equal(new[] { 8, 26, 5, 9, 3 }, panels.Select(p => Children(Panels + p + "/Scroll View/Viewport/Content")));
            Assert.Equal(new[] { false, true, false, false, false }, panels.Select(p => Active(Panels + p)));
            string[] tabs = { "GainToggle", "BallToggle", "PrestigeToggle", "ShopToggle" };
            Assert.Equal(new[] { "Boosts", "Balls", "Prestige", "Shop" }, tabs.Select(t => Text(Tabs + t + "/Background/Label")));
            Assert.EndsWith("isOn=True interactable=True", Show(Tabs + "BallToggle"));

            // Level 1: twelve live squares of 5 HP, the first the tutorial's "Hold" square.
            Assert.Equal("1 Level", Text("Canvas/TopPanel/LevelText"));
            Assert.Equal("Hold", Text("WorldRoot/Slot_0/Square/HPText"));
            Assert.All(Enumerable.Range(1, 11), i => Assert.Equal("5", Text("WorldRoot/Slot_" + i + "/Square/HPText")));
            Assert.Equal(@"Collect\n0", Text(Collect + "/Text"));

            // The tutorial begins: masks over the panels and the guide under the canvas.
            Assert.True(Active("Canvas/TopMask") && Active("Canvas/BottomMask") && Active("Canvas/UIGuide(Clone)"));
            Assert.True(Data.firstGame && Data.adoptTips && Data.gold == 0);
            Assert.Contains("IsReay", AndroidJavaObject.Calls);

            // The next start loads the save instead of a new game.
            Data.level = 3;
            Do("quit");
            TestGame.Start(m_Folder);
            Assert.False(Data.firstGame);
            Assert.Equal("3 Level", Text("Canvas/TopPanel/LevelText"));
            Assert.Equal("9", Text("WorldRoot/Slot_1/Square/HPText"));
        }

        [Fact]
        public void BoughtBallBreaksSquaresOnItsOwn()
        {
            // WorldTests covers a single hit's HP and gold and the big ball's splash radius.
            BuyFirstBall();
            Color full = World._squareParent[1].m_SpriteRenderer.color;
            Do("wait 20");

            var squares = Enumerable.Range(1, 11).Select(i => (path: "WorldRoot/Slot_" + i + "/Square", body: World._squareParent[i]));
            Assert.Contains(squares, s => !Active(s.path) && s.body._IsDie);
            Assert.Contains(squares, s => Active(s.path) && Text(s.path + "/HPText") != "5" && s.body.m_SpriteRenderer.color != full);
            Assert.All(squares.Where(s => Active(s.path)), s => Assert.Equal(s.body._CurrentHP.ToString("0"), Text(s.path + "/HPText")));
            Assert.True(GameMain.instance._CurrentGold > 0 && Text(Collect + "/Text") != @"Collect\n0");
            Assert.True(float.Parse(Regex.Match(Show("Canvas/TopPanel/LevelSlider"), @"value=([\d.]+)").Groups[1].Value, CultureInfo.InvariantCulture) > 0);
        }

        [Fact]
        public void TapHitsTheHoldSquare()
        {
            string square = "WorldRoot/Slot_0/Square";
            Assert.Equal("Hold", Text(square + "/HPText"));
            Tap("Slot_0");
            Assert.Equal("4", Text(square + "/HPText"));
            Assert.Equal(1, World._squareParent[0].m_ClickHitEffect.PlayCount);
            Assert.Equal(@"Collect\n1", Text(Collect + "/Text"));

            Tap("Slot_0", 4);
            Assert.False(Active(square));
            Assert.Equal(1, Data.adoptTipsIndex);
            Assert.Equal(@"Collect\n5", Text(Collect + "/Text"));
            Assert.Equal(square + " is not active", PlayerHost.Run("tap " + square));
        }

        [Fact]
        public void ClearedBoardLevelsUpAndUnlocksPrestige()
        {
            // WorldTests checks the level waits for the last square; here taps clear the board.
            Do("wait 180");
            (Data.level, Data.adoptTipsIndex, Data.currentBallDamage[1]) = (29, 5, 999);
            string prestige = Row("PrestigePanel", 0);
            Assert.False(Interactable(prestige));

            Enumerable.Range(0, 12).ToList().ForEach(i => Tap("Slot_" + i));
            Do("wait 1.5");

            Assert.Equal("30 Level", Text("Canvas/TopPanel/LevelText"));
            Assert.All(Enumerable.Range(0, 12), i => Assert.Equal("10.1K", Text("WorldRoot/Slot_" + i + "/Square/HPText")));
            Assert.True(Active("WorldRoot/BossSlot/Boss"));
            Assert.True(Interactable(prestige));
            Assert.Equal("Lv30", Text(prestige + "/Text"));
            Assert.True(Active("Canvas/Tips") && Active("Canvas/EvaluatePanel"));
        }

        [Fact]
        public void CollectIsFreeForBeginnersAndByAdFromLevel11()
        {
            // UiPartsTests covers a beginner's collect x1; here the free double and the ad from level 11.
            string ball = Row("BallPanel", 1);
            Tap("Slot_1", 3);
            Assert.False(Interactable(ball));
            Do("click " + Collect);
            Assert.Equal("3", Text("Canvas/UIAwardTip/GoldText"));
            Do("click Canvas/UIAwardTip/DoubleButton");
            Assert.Equal((6f, 0f), (Data.gold, GameMain.instance._CurrentGold));
            Assert.True(Interactable(ball));
            Do("wait 4");
            Assert.Equal("6", Text("Canvas/TopPanel/AssetsText"));

            // From level 11 a collect shows the interstitial Android has ready, and pays x1 on its reply.
            Data.level = 11;
            Tap("Slot_1", 2);
            Do("send UnityADSClass receivedAdMsg {\"msgType\":0,\"adType\":1,\"hasAd\":1}");
            Do("click " + Collect);
            AndroidJavaObject.Calls.Clear();
            Do("click Canvas/UIAwardTip/CollectButton");
            Assert.Contains(AndroidJavaObject.Calls, c => c.StartsWith("showAds") && c.Contains("\"adType\":1"));
            Assert.Equal(6f, Data.gold);
            Do("send UnityADSClass receivedAdMsg {\"msgType\":1,\"adType\":1,\"reward\":1}");
            Assert.Equal((8f, 0f), (Data.gold, GameMain.instance._CurrentGold));

            // Double with only a video ready pays nothing while it shows, then x2 on the reward reply.
            Tap("Slot_2", 3);
            Do("wait 4");
            Do("click " + Collect);
            WatchVideoFor("Canvas/UIAwardTip/DoubleButton", () => Assert.Equal(8f, Data.gold));
            Assert.Equal((14f, 0f), (Data.gold, GameMain.instance._CurrentGold));

            // With no ad ready, Double pays x2 at once.
            Tap("Slot_3", 3);
            Do("wait 4");
            Do("click " + Collect);
            Do("click Canvas/UIAwardTip/DoubleButton");
            Assert.Equal((20f, 0f), (Data.gold, GameMain.instance._CurrentGold));
        }

        [Fact]
        public void BallsPanelBuysLevelsUpAndOffersFreeLevels()
        {
            Data.level = 12;
            Do(VideoReady);
            Do("wait 60");
            string row = Row("BallPanel", 1);
            Assert.False(Interactable(row));
            Assert.False(Interactable(Row("BallPanel", 2)));

            BuyFirstBall();
            Assert.Equal(1, Children("WorldRoot/BallList"));
            Assert.Equal("Level1", Text(Row("BallPanel", 1, "LevelText")));
            Assert.Equal(@"Touch To\nUpgrade", Text(Row("BallPanel", 1, "FreeMask/Text")));
            Do("click " + row);
            Assert.Equal("Level2", Text(Row("BallPanel", 1, "LevelText")));

            // Held half a second, the button buys levels until it is let go.
            SetGold(100);
            Do("down " + row);
            Do("wait 0.45");
            Assert.Equal("Level2", Text(Row("BallPanel", 1, "LevelText")));
            Do("wait 0.1");
            Do("up " + row);
            int held = Data.currentBallLevel[1];
            Assert.True(held > 2 && Data.gold < 100);
            Do("wait 0.6");
            Assert.Equal("Level" + held, Text(Row("BallPanel", 1, "LevelText")));
            Assert.False(Interactable(Row("BallPanel", 2)));

            // Spending the last gold on a level: the "Lv +5" offer appears and pays after a video;
            // its reply leaves an earlier power ad's time as it was.
            Do("click " + Tabs + "GainToggle");
            WatchVideoFor(Row("GainPanel", 4));
            float power = Data.PowerDoubleTime;
            SetGold(Data.currentBallCost[1], Data.currentBallCostIndex[1]);
            Do("click " + row);
            Assert.Equal("Level" + (held + 1), Text(Row("BallPanel", 1, "LevelText")));
            Assert.False(Interactable(row));
            Assert.Equal("  Lv +5", Text(Row("BallPanel", 1, "FreeButton/Text")));
            WatchVideoFor(Row("BallPanel", 1, "FreeButton"));
            Assert.Equal("Level" + (held + 6), Text(Row("BallPanel", 1, "LevelText")));
            Assert.InRange(Data.PowerDoubleTime, power - 1, power);
        }

        [Fact]
        public void PrestigeRestartsTheRunWithABigBall()
        {
            Do(VideoReady);
            Do("wait 60");
            BuyFirstBall();
            Data.level = 30;
            Do("click " + Tabs + "PrestigeToggle");
            string row = Row("PrestigePanel", 0);
            Do("click " + row);
            Assert.True(Active("Canvas/PerstigeTipsPanel"));
            Assert.Equal("Warning", Text("Canvas/PerstigeTipsPanel/TitleText"));
            Assert.Equal("Buy", Text("Canvas/PerstigeTipsPanel/ContinueButton/Text"));

            Do("click Canvas/PerstigeTipsPanel/ContinueButton");
            Assert.False(Active("Canvas/PerstigeTipsPanel"));
            Assert.Equal("1 Level", Text("Canvas/TopPanel/LevelText"));
            Assert.Equal("0", Text("Canvas/TopPanel/AssetsText"));
            Assert.Equal((1, 0f, 0, false), (Data.level, Data.gold, Data.goldIndex, Data.unlockBigBall[0]));
            Assert.Equal(1, Children("WorldRoot/BigBallList"));
            Do("wait 10");
            Assert.Equal(0, Children("WorldRoot/BallList"));

            // The owned big ball levels up with gold; once the gold left is short, "Lv +1" is offered
            // for a video.
            SetGold(Data.currentBigBallCost[0] * 1.5f, Data.currentBigBallCostIndex[0], "PrestigeToggle");
            Assert.True(Interactable(row));
            Do("click " + row);
            Assert.Equal("Level2", Text(Row("PrestigePanel", 0, "LevelText")));
            Assert.Equal("  Lv +1", Text(Row("PrestigePanel", 0, "FreeButton/Text")));
            WatchVideoFor(Row("PrestigePanel", 0, "FreeButton"));
            Assert.Equal("Level3", Text(Row("PrestigePanel", 0, "LevelText")));
        }

        [Fact]
        public void BoostersPayByVideoAndForDiamonds()
        {
            BuyFirstBall();
            Do("click " + Tabs + "GainToggle");

            // Fast cash: two hours of the balls' damage, doubled; then a two-hour lock.
            WatchVideoFor(Row("GainPanel", 0));
            Assert.Equal((14.4, 1), (Math.Round(Data.gold, 3), Data.goldIndex));
            Do("wait 2");
            Assert.False(Interactable(Row("GainPanel", 0)));
            Assert.Matches(@"^1:59:5\d$", Text(Row("GainPanel", 0, "ItemButton/Text")));
            // A video ready, or a return to the game, during the lock leaves it off.
            Do(VideoReady);
            Assert.False(Interactable(Row("GainPanel", 0)));
            Do("focus");
            Assert.False(Interactable(Row("GainPanel", 0)));

            // Power: a temporary multiple, shown in the x-panel.
            WatchVideoFor(Row("GainPanel", 4));
            Assert.True(Data.temporaryMultiple == 1 && Data.PowerDoubleTime > 0);
            Assert.Equal("x2", Text("Canvas/MultiplePanel/MultipleText"));

            // Fast cash for 80 diamonds: the shop-mode mask counts up, then pays 24 h of damage x 2.
            Data.gameGold = 80;
            Do("click " + Row("GainPanel", 1));
            Assert.Equal(0, Data.gameGold);
            Assert.True(Active("Canvas/CollectMask"));
            Assert.False(Active("Canvas/CollectMask/GoldCollectPanel/CollectButton"));
            Assert.Equal(@"After 24Hour \nyou have earned:", Text("Canvas/CollectMask/GoldCollectPanel/WelcomeText"));
            Do("wait 1.5");
            Assert.Matches(@"^[1-9]\d\.\dK$", Text("Canvas/CollectMask/GoldCollectPanel/GoldText"));
            Do("wait 3");
            Assert.False(Active("Canvas/CollectMask"));
            Assert.Equal((187.2, 1), (Math.Round(Data.gold, 3), Data.goldIndex));

            // A permanent multiplier for 100 diamonds.
            Data.gameGold = 100;
            Do("click " + Row("GainPanel", 5));
            Assert.Equal((2, 0), (Data.currentMultiple, Data.gameGold));
            Assert.Equal("0", Text("Canvas/TopPanel/GameGold/Text"));
            Assert.Equal("x4", Text("Canvas/MultiplePanel/MultipleText"));
        }

        [Fact]
        public void AutoAttackAimsBallsWhileItsTimerRuns()
        {
            BuyFirstBall();
            BallBody ball = World._CurrentBallList[1];
            // Whether the ball flies straight at the first live square on some frame of the next n.
            bool Aims(int n) => Enumerable.Range(0, n).Any(_ => PlayerHost.Run("frames 1") == "" && Vector2.Distance(
                ball._RigidBody.velocity.normalized, (World.GetLifeSquarePos() - ball.transform.position).normalized) < 1e-3f);
            Assert.False(Aims(60));

            WatchVideoFor(Row("BallPanel", 0));
            Assert.Equal(600f, Data.AutoATKTime);
            Assert.True(Aims(30));
            Do("wait 1");
            Assert.Equal(("Extend", "Time 0:9:5"), (Text(Row("BallPanel", 0, "ItemButton/Text")), Text(Row("BallPanel", 0, "DamageText"))[..10]));

            Data.AutoATKTime = 1;
            Do("wait 2");
            Assert.Equal(("Boost", "Auto Tap"), (Text(Row("BallPanel", 0, "ItemButton/Text")), Text(Row("BallPanel", 0, "DamageText"))));
            Assert.False(Aims(60));
        }

        [Fact]
        public void ShopAnswersUnpaidAndGivesFreeDiamondsByVideo()
        {
            Do("click " + Tabs + "ShopToggle");
            Do("click " + Row("ShopPanel", 0));
            Assert.True(!Data.removeADS && Interactable(Row("ShopPanel", 0)));

            AndroidJavaObject.Calls.Clear();
            Do("click " + Row("ShopPanel", 2));
            Assert.True(Data.gameGold == 0 && !Active("Canvas/CollectMask"));
            Assert.Contains("logEvent {\"type\":\"purchase\",\"price\":0.99,\"status\" :0}", AndroidJavaObject.Calls);
            Assert.False(UnityADSClass.m_Instance.m_ADSPlaying);

            // Free diamonds: +4 a video, counted down from 3.
            Assert.Equal("3/3", Text(Row("ShopPanel", 1, "ItemButton/Text")));
            WatchVideoFor(Row("ShopPanel", 1));
            Assert.Equal((4, "2/3"), (Data.gameGold, Text(Row("ShopPanel", 1, "ItemButton/Text"))));
            Assert.Equal("4", Text("Canvas/CollectMask/DiamondsPanel/DiamondsText"));
            Do("click Canvas/CollectMask/DiamondsPanel/CollectButton");
            Assert.False(Active("Canvas/CollectMask"));
            Do("wait 2.5");
            Assert.Equal("4", Text("Canvas/TopPanel/GameGold/Text"));

            // The last free one starts the 12 h refresh countdown.
            Data.currentfreeCount = 1;
            WatchVideoFor(Row("ShopPanel", 1));
            Assert.Equal((8, 0), (Data.gameGold, Data.currentfreeCount));
            Assert.Equal("12:0:0", Text(Row("ShopPanel", 1, "ItemButton/Text")));
            Do("wait 1");
            Assert.Equal("11:59:59", Text(Row("ShopPanel", 1, "ItemButton/Text")));
            Assert.False(Interactable(Row("ShopPanel", 1)));
        }

        [Fact]
        public void SettingsSwitchLanguageMuteAndShowPrivacy()
        {
            Do("click " + Tabs + "SettingToggle");
            string language = Row("SettingPanel", 0, "DropDown");
            string mute = Row("SettingPanel", 1);
            Assert.EndsWith("value=1 interactable=True", Show(language));

            Do("select " + language + " 0");
            Assert.Equal(0, Data.currentGameLanguage);
            Assert.Equal(new[] { "语言", "声音", "隐私政策" }, Enumerable.Range(0, 3).Select(i => Text(Row("SettingPanel", i, "NameText"))));
            Assert.Equal("关", Text(mute + "/Text"));
            Assert.Equal("增益", Text(Tabs + "GainToggle/Background/Label"));
            Assert.Equal(@"收集\n0", Text(Collect + "/Text"));
            Assert.Equal("一号火箭", Text(Row("BallPanel", 1, "NameText")));
            Assert.Equal("去除广告", Text(Row("ShopPanel", 0, "NameText")));
            Assert.Equal("快速现金", Text(Row("GainPanel", 0, "NameText")));
            Assert.Equal(("80", "力量"), (Text(Row("GainPanel", 1, "ItemButton/Text")), Text(Row("GainPanel", 4, "NameText"))));
            Do("select " + language + " 1");
            Assert.Equal(("Sound", "Balls", "Rocket 1"), (Text(Row("SettingPanel", 1, "NameText")),
                Text(Tabs + "BallToggle/Background/Label"), Text(Row("BallPanel", 1, "NameText"))));

            // Mute silences the button sound; the button offers the other state.
            AudioSource sound = GameMain.instance.m_AudioSource;
            Do("click " + mute);
            Assert.Equal("Open", Text(mute + "/Text"));
            Assert.Equal(0, sound.OneShotCount);

            // Privacy opens the agreement; its close button closes it.
            Do("click " + Row("SettingPanel", 2));
            Assert.True(Active("Canvas/EUAgreement"));
            Do("click Canvas/EUAgreement/CloseButton");
            Assert.False(Active("Canvas/EUAgreement"));
            Assert.Equal(0, sound.OneShotCount);

            Do("click " + mute);
            Assert.Equal("Close", Text(mute + "/Text"));
            Assert.Equal(1, sound.OneShotCount);
        }
    }
}

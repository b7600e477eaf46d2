using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    // The rules the play rests on (number and time formatting, level brackets, the rating and ad
    // gates, the ad bridge, the time-away catch-up, the purchase refusals), called on a started
    // game.
    public class GameRulesTests : IDisposable
    {
        const string Rows = "Canvas/BottomPanel/Content/{0}/Scroll View/Viewport/Content/BottomItem(Clone)[{1}]/";
        const string Tabs = "Canvas/BottomPanel/BottomToggle/";

        readonly string m_DataPath = TestGame.Start();
        readonly List<string> m_Android = AndroidJavaObject.Calls;

        static GameMain Main => GameMain.instance;
        static UserData Data => UserData.instance;
        static UnityADSClass Ads => UnityADSClass.m_Instance;

        public void Dispose() => Directory.Delete(m_DataPath, true);

        static string Unit(int index) => GameResInfo.instance.CompanyData[index].company;

        static string Row(string panel, int index, string child = "ItemButton") => string.Format(Rows, panel, index) + child;

        static void Send(string json) => Assert.Equal("", PlayerHost.Run("send UnityADSClass receivedAdMsg " + json));

        static void Ready(int adType, int hasAd) => Send("{\"msgType\":0,\"adType\":" + adType + ",\"hasAd\":" + hasAd + "}");

        static void Reward(int reward) => Send("{\"msgType\":1,\"adType\":2,\"reward\":" + reward + "}");

        static void Status(int adType, int playStatus, int platform) =>
            Send("{\"msgType\":2,\"adType\":" + adType + ",\"adPlayStatus\":" + playStatus + ",\"adPlatform\":" + platform + "}");

        // Game seconds at three times speed (the game's own speed step), 20 frames a second.
        static void Seconds(int seconds)
        {
            Time.timeScale = 3;
            PlayerHost.Run("frames " + seconds * 20);
            Time.timeScale = 1;
        }

        // What went to Android as showAds since the last Clear.
        List<string> Shown() => m_Android.Where(c => c.StartsWith("showAds")).ToList();

        static string ShowAds(int adType, int place) => "showAds {\"adType\":" + adType + ",\"adPlace\":" + place + "}";

        [Fact]
        public void NumbersTakeTheirUnitFromTheTableAndTimesAndLevelsTheirFormat()
        {
            // GetCompanyStr: an integer without a unit, then 2, 1 or 0 decimals by size.
            Assert.Equal("7", Main.GetCompanyStr(7.4f, 0));
            Assert.Equal("5.68" + Unit(1), Main.GetCompanyStr(5.678f, 1));
            Assert.Equal("56.8" + Unit(2), Main.GetCompanyStr(56.78f, 2));
            Assert.Equal("568" + Unit(30), Main.GetCompanyStr(567.8f, 30));

            // NumericalConversion: one unit step per factor 1000 above 999, float and double.
            Assert.Equal("999", Main.NumericalConversion(999f));
            Assert.Equal("1.5" + Unit(1), Main.NumericalConversion(1500f));
            Assert.Equal("2.5" + Unit(4), Main.NumericalConversion(2.5e12f));
            Assert.Equal("3.0" + Unit(30), Main.NumericalConversion(3e90));

            // NumericalConversionS: steps from 1000 on and leaves the step in goldIndex.
            Assert.Equal("999", Main.NumericalConversionS(999f));
            Assert.Equal(0, Data.goldIndex);
            Assert.Equal("4.2" + Unit(2), Main.NumericalConversionS(4.2e6f));
            Assert.Equal(2, Data.goldIndex);

            Assert.Equal("1:2:5", Main.FloatInHMS(3725));
            Assert.Equal("0:0:59", Main.FloatInHMS(59.9f));
            Assert.Equal("9:59", Main.FloatInMS(599));

            // Tens brackets; the third label is "LV30" in the first commit's table.
            string[] expected = { "Lv10", "Lv10", "Lv20", "LV30", "Lv150", "Lv150+" };
            int[] levels = { 1, 10, 11, 21, 150, 151 };
            Assert.Equal(expected, levels.Select(Main.GetLevelInterval).ToArray());
        }

        [Fact]
        public void RatingPromptWaitsForNetworkAnd180SecondsThenForTheLevelOfItsSlot()
        {
            Data.m_FirstDay = DateTime.Now.Day;
            Data.level = 40;
            Data.unlockBigBall[0] = false;
            Data.unlockBigBall[1] = false;
            Seconds(170);
            Assert.False(Main.EvaluateBool(0));
            Seconds(11);
            Assert.True(Main.EvaluateBool(0));
            Application.internetReachability = NetworkReachability.NotReachable;
            Assert.False(Main.EvaluateBool(0));
            Application.internetReachability = NetworkReachability.ReachableViaLocalAreaNetwork;

            // Slot 0 from level 11; slot 1 also needs big ball 0 owned; slot 2 big ball 1 and 21.
            Data.level = 10;
            Assert.False(Main.EvaluateBool(0));
            Data.level = 11;
            Assert.True(Main.EvaluateBool(0));
            Assert.True(Main.EvaluateBool(1));
            Assert.False(Main.EvaluateBool(2));
            Data.level = 21;
            Assert.True(Main.EvaluateBool(2));
            Data.unlockBigBall[1] = true;
            Assert.False(Main.EvaluateBool(2));
            Data.unlockBigBall[0] = true;
            Assert.False(Main.EvaluateBool(1));

            // On another day, big ball 1 owned and the level 5 past m_LockLevel open any slot.
            Data.unlockBigBall[1] = false;
            Data.level = 25;
            Data.m_LockLevel = 20;
            Assert.False(Main.EvaluateBool(1));
            Data.m_FirstDay = DateTime.Now.Day % 28 + 1;
            Assert.True(Main.EvaluateBool(1));
            Data.m_LockLevel = 21;
            Assert.False(Main.EvaluateBool(1));
        }

        [Fact]
        public void BallAdOffersNeedAPrestigeOrLevel12AnAdReadyAndTheirMinuteTimer()
        {
            Ready(1, 1);
            Ready(2, 1);
            Data.level = 12;
            Assert.False(Main.BallADSFreeLevelUp());
            Seconds(61);
            Assert.True(Main.BallADSFreeLevelUp());
            Assert.False(Main.BallLevelUpCanShowADS());
            Seconds(60);
            Assert.True(Main.BallLevelUpCanShowADS());

            Data.level = 11;
            Assert.False(Main.BallLevelUpCanShowADS());
            Assert.False(Main.BallADSFreeLevelUp());
            Data.unlockBigBall[0] = false;
            Assert.True(Main.BallLevelUpCanShowADS());
            Assert.True(Main.BallADSFreeLevelUp());

            // Each offer needs its own kind of ad.
            Ready(1, 0);
            Assert.False(Main.BallLevelUpCanShowADS());
            Assert.True(Main.BallADSFreeLevelUp());
            Ready(2, 0);
            Ready(1, 1);
            Assert.True(Main.BallLevelUpCanShowADS());
            Assert.False(Main.BallADSFreeLevelUp());
        }

        [Fact]
        public void ShowAdsAndRewardPrefersVideoThenInterstitialThenTheNoAdFallback()
        {
            int called = 0;
            Action callback = () => called++;
            Ready(2, 1);
            m_Android.Clear();

            // Ads removed: places 2, 8 and 9 only run the callback; other places still show.
            Data.removeADS = true;
            Ads.ShowADSAndReward(8, callback);
            Assert.Equal(1, called);
            Assert.Empty(Shown());
            Ads.ShowADSAndReward(4, callback);
            Assert.Equal(new[] { ShowAds(2, 4) }, Shown());
            Data.removeADS = false;

            // Offline: the callback for 2, 8, 9 and 10 only, never an ad.
            Ready(2, 1);
            m_Android.Clear();
            Application.internetReachability = NetworkReachability.NotReachable;
            Ads.ShowADSAndReward(10, callback);
            Ads.ShowADSAndReward(5, callback);
            Assert.Equal(2, called);
            Assert.Empty(Shown());
            Application.internetReachability = NetworkReachability.ReachableViaLocalAreaNetwork;

            // Video first, except place 2 which takes an interstitial, or pays without an ad.
            Ready(1, 1);
            Ads.ShowADSAndReward(8, callback);
            Assert.True(Ads.m_ADSPlaying);
            Assert.Equal(8, Ads.m_AdPlace);
            Ready(2, 1);
            Ads.ShowADSAndReward(2, callback);
            Assert.Equal(new[] { ShowAds(2, 8), ShowAds(1, 2) }, Shown());
            Assert.True(Ads.m_HasVideoADS);
            Data._TotalDamage = 50;
            Ads.ShowADSAndReward(2, callback);
            Assert.Equal(50f, Data.gold);
            Assert.Equal(0f, Data._TotalDamage);

            // No ad ready: 8 collects, 9 takes the chest, 10 and 11 run the callback, 4 to 7 nothing.
            Ready(2, 0);
            Main._CurrentGold = 10;
            Ads.ShowADSAndReward(8, callback);
            GameMain.uiMain.m_RewardPanel.m_AddGold = 7;
            GameMain.uiMain.m_RewardPanel.m_AddGoldIndex = 0;
            Ads.ShowADSAndReward(9, callback);
            Assert.Equal(67f, Data.gold);
            Ads.ShowADSAndReward(10, callback);
            Ads.ShowADSAndReward(11, callback);
            Ads.ShowADSAndReward(6, callback);
            Assert.Equal(4, called);
            // An interstitial is no use to place 10: its fallback runs.
            Ready(1, 1);
            Ads.ShowADSAndReward(10, callback);
            Assert.Equal(5, called);
            Assert.Equal(2, Shown().Count);
        }

        [Fact]
        public void AndroidAdMessagesPayByPlaceAndFallBackOnPlayStatus()
        {
            // A banner not ready is asked for again 5 seconds later (AdBridgeFollowsAndroidsMessages
            // shows a ready one).
            m_Android.Clear();
            Ready(0, 0);
            PlayerHost.Run("wait 5");
            Assert.Equal(new[] { "isLoaded {\"adType\": 0}" }, m_Android);

            // Reward 1 runs the success callback, anything else the failure one.
            int success = 0, failure = 0;
            Ready(2, 1);
            Ads.NewShowVideoADS(() => success++, () => failure++);
            Reward(1);
            Ready(2, 1);
            Ads.NewShowVideoADS(() => success++, () => failure++);
            Reward(0);
            Assert.Equal((1, 1), (success, failure));
            Assert.False(Ads.m_ADSPlaying);

            // The reward goes to the place of the last ad shown: 5 is the speed boost.
            Ready(2, 1);
            Ads.ShowADSAndReward(5);
            Reward(0);
            Assert.Equal(0f, Data.SpeedDoubleTime);
            Ready(2, 1);
            Ads.ShowADSAndReward(5);
            Reward(1);
            Assert.Equal(GameResInfo.instance.GainInfo[1].value, Data.SpeedDoubleTime);

            // Play status "closed": with no platform place 8 is paid at once (x2 for a video);
            // with a platform only an interstitial is paid here, a video waits for its reward.
            Ready(2, 1);
            Ads.ShowADSAndReward(8);
            Main._CurrentGold = 10;
            Status(2, 0, 3);
            Assert.Equal(0f, Data.gold);
            Assert.False(Ads.m_ADSPlaying);
            Status(2, 0, -1);
            Assert.Equal(20f, Data.gold);
            Main._CurrentGold = 10;
            Status(1, 0, 3);
            Assert.Equal(30f, Data.gold);

            // Place 3 offers x2 or x5 only after a watched ad; place 9 doubles the chest gold
            // only for a watched video.
            Ads.ShowADS(2, 3);
            Reward(0);
            Assert.False(GameMain.uiMain.m_FiveCollectMask.gameObject.activeSelf);
            GameMain.uiMain.m_RewardPanel.m_AddGold = 100;
            Ads.ShowADS(2, 9);
            Reward(0);
            Assert.Equal(130f, Data.gold);
            Ads.ShowADS(2, 9);
            Reward(1);
            Assert.Equal(330f, Data.gold);
        }

        [Fact]
        public void TimeAwayComesOffTheTimersAndEndsTheShorterOnes()
        {
            // SaveAndResumeRestoreTheRunAndTakeTheTimeAwayOffTheBoosts covers the boosts on resume; here
            // focus, the free-diamond timer and the label.
            Data.version = DateTime.Now.AddSeconds(-100).ToString();
            Data.AutoATKTime = Data.freeRefreshTime = 300;
            Data.currentfreeCount = 0;
            PlayerHost.Run("focus");
            Assert.InRange(Data.freeRefreshTime, 199f, 200.5f);
            Assert.Equal(0, Data.currentfreeCount);
            Assert.Matches("0:3:(19|20)\"", PlayerHost.Run("show " + Row("BallPanel", 0, "DamageText")));
            // A second focus with no save in between takes off only the time since the first
            // (under a second, as the time stamp keeps whole seconds).
            PlayerHost.Run("focus");
            Assert.InRange(Data.freeRefreshTime, 198f, 200.5f);

            // Timers shorter than the time away end at zero; the revenue boost takes its multiple
            // along, and the free diamonds are refilled.
            Data.version = DateTime.Now.AddSeconds(-100).ToString();
            Data.SpeedDoubleTime = Data.RevenueDoubleTime = Data.AutoATKTime = Data.m_InComeDelay = Data.freeRefreshTime = 50;
            Data.PowerDoubleTime = 150;
            Data.temporaryMultiple = 1;
            PlayerHost.Run("focus");
            float[] timers = { Data.SpeedDoubleTime, Data.RevenueDoubleTime, Data.AutoATKTime, Data.m_InComeDelay, Data.freeRefreshTime };
            Assert.All(timers, t => Assert.Equal(0f, t));
            Assert.Equal(0, Data.temporaryMultiple);
            Assert.InRange(Data.PowerDoubleTime, 49f, 50.5f);
            Assert.Equal(Data.freeCount, Data.currentfreeCount);
        }

        [Fact]
        public void PanelsRefuseBallsAndBoostsThePlayerCannotPayFor()
        {
            // A ball row drawn while the gold sufficed and clicked once it fell short buys nothing
            // (BallsPanelBuysLevelsUpAndOffersFreeLevels covers the row being disabled).
            Data.gold = Data.currentBallCost[2];
            PlayerHost.Run("click " + Tabs + "GainToggle");
            PlayerHost.Run("click " + Tabs + "BallToggle");
            Data.gold -= 1;
            Assert.Equal("", PlayerHost.Run("click " + Row("BallPanel", 2)));
            Assert.True(Data.unlockBall[2] && GameMain.worldRoot._CurrentBallList[2] == null);
            Assert.Equal(Data.currentBallCost[2] - 1, Data.gold);

            // With no ball the damage is zero: fast cash (row 1) is refused even with the diamonds.
            int cash = GameResInfo.instance.ShopInfo[7].price, multiplier = GameResInfo.instance.ShopInfo[11].price;
            PlayerHost.Run("click " + Tabs + "GainToggle");
            Data.gameGold = cash;
            PlayerHost.Run("click " + Row("GainPanel", 1));
            Assert.Equal(cash, Data.gameGold);
            Assert.False(GameMain.uiMain._CollectMask.gameObject.activeSelf);

            // With a ball, fast cash or a multiplier (row 5) one diamond short spends nothing
            // (BoostersPayByVideoAndForDiamonds buys them at their price).
            Data.gold = Data.currentBallCost[1];
            PlayerHost.Run("click " + Tabs + "BallToggle");
            Assert.Equal("", PlayerHost.Run("click " + Row("BallPanel", 1)));
            PlayerHost.Run("click " + Tabs + "GainToggle");
            Data.gameGold = cash - 1;
            PlayerHost.Run("click " + Row("GainPanel", 1));
            Assert.Equal(cash - 1, Data.gameGold);
            Assert.False(GameMain.uiMain._CollectMask.gameObject.activeSelf);
            Data.gameGold = multiplier - 1;
            PlayerHost.Run("click " + Row("GainPanel", 5));
            Assert.Equal((multiplier - 1, 0), (Data.gameGold, Data.currentMultiple));
        }
    }
}

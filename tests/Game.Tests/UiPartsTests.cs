/*
 * Exercises the ad loading mask, the floating reward button and the award dialog by sending text
 * commands through PlayerHost, then reading active flags, gold values and callback counters. Each
 * test gets its own game data directory from TestGame.Start, deleted in Dispose, and an emptied
 * AndroidJavaObject.Calls log. Every command's reply is asserted empty.
 */
using System;
using System.IO;
using UnityEngine;
using Xunit;

// The loading mask's two outcomes, the floating reward and the award dialog's collect.
public class UiPartsTests : IDisposable
{
    private readonly string m_DataPath = TestGame.Start();

    /// <summary>
    /// Counted by the success and failure callbacks handed to OpenLoadingMask. They start at zero
    /// for each test instance.
    /// </summary>
    private int m_Success;
    private int m_Failure;

    public UiPartsTests()
    {
        // The call log is static, so clearing it keeps showAds calls from earlier tests out of
        // these assertions.
        AndroidJavaObject.Calls.Clear();
    }

    public void Dispose()
    {
        Directory.Delete(m_DataPath, true);
    }

    private void OpenMask()
    {
        // No video is available at first, so the mask stays open until a ready message arrives or
        // time runs out.
        UnityADSClass.m_Instance.m_HasVideoADS = false;
        GameMain.uiMain.OpenLoadingMask(() => m_Success++, () => m_Failure++);
        // One frame lets the mask become active before the tests check it.
        Engine.Frame();
    }

    [Fact]
    public void LoadingMaskShowsTheVideoOnceItIsReady()
    {
        OpenMask();
        Assert.True(GameMain.uiMain.m_ADSLoadingMask.gameObject.activeSelf);

        // Android reports a video ready; the next frame the mask shows it.
        Assert.Equal("", PlayerHost.Run("send UnityADSClass receivedAdMsg {\"msgType\":0,\"adType\":2,\"hasAd\":1}"));

        Assert.False(GameMain.uiMain.m_ADSLoadingMask.gameObject.activeSelf);
        Assert.Contains(AndroidJavaObject.Calls, c => c.Contains("showAds"));
        Assert.Equal(0, m_Success);

        // The video was watched to the end.
        Assert.Equal("", PlayerHost.Run("send UnityADSClass receivedAdMsg {\"msgType\":1,\"adType\":2,\"reward\":1}"));

        Assert.Equal(1, m_Success);
        Assert.Equal(0, m_Failure);
    }

    [Fact]
    public void LoadingMaskFailsWhenTimeRunsOut()
    {
        OpenMask();
        // Still waiting after 1 second, but closed after 4 seconds in total. The timeout therefore
        // falls between 1 and 4 seconds.
        PlayerHost.Run("wait 1");
        Assert.True(GameMain.uiMain.m_ADSLoadingMask.gameObject.activeSelf);
        Assert.Equal(0, m_Failure);

        PlayerHost.Run("wait 3");

        Assert.False(GameMain.uiMain.m_ADSLoadingMask.gameObject.activeSelf);
        Assert.Equal(1, m_Failure);
        Assert.Equal(0, m_Success);
        Assert.DoesNotContain(AndroidJavaObject.Calls, c => c.Contains("showAds"));
    }

    [Fact]
    public void FloatingRewardOpensTheBonusPanel()
    {
        GameMain.uiMain.m_FloatReward.gameObject.SetActive(true);
        GameMain.uiMain.m_RewardPanel.gameObject.SetActive(false);

        Assert.Equal("", PlayerHost.Run("click Canvas/FloatReward"));

        Assert.False(GameMain.uiMain.m_FloatReward.gameObject.activeSelf);
        Assert.True(GameMain.uiMain.m_RewardPanel.gameObject.activeSelf);
    }

    [Fact]
    public void CollectFromTheAwardDialogPaysExactlyOnce()
    {
        UserData data = UserData.instance;
        GameMain.instance._CurrentGold = 250;
        GameMain.instance._CurrentGoldIndex = 0;
        // The expected gold and index are computed from the pre-collect values. ADDIndex is read
        // immediately after this ADD call, before the clicks run.
        float expected = MathfExpand.ADD(data.gold, data.goldIndex, 250, 0);
        int expectedIndex = MathfExpand.ADDIndex;

        Assert.Equal("", PlayerHost.Run("click Canvas/TopPanel/CollectButton"));
        Assert.True(GameMain._uiAwardTip.gameObject.activeSelf);
        Assert.Equal("", PlayerHost.Run("click Canvas/UIAwardTip/CollectButton"));

        Assert.False(GameMain._uiAwardTip.gameObject.activeSelf);
        Assert.Equal(expected, data.gold);
        Assert.Equal(expectedIndex, data.goldIndex);
        // Pending gold returns to zero after collecting.
        Assert.Equal(0f, GameMain.instance._CurrentGold);
    }
}

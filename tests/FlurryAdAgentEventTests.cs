/*
 * Checks, on Android, which static agent events fire and in what order when m reports native
 * results: a banner load that works and then fails with its reason, and a level set to show an
 * interstitial.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;

public class FlurryAdAgentEventTests : SceneTest
{
    [Fact]
    public void BannerLoadRaisesReceiveAdOrFailureWithReason()
    {
        List<string> events = new List<string>();
        FlurryAdAgent.OnReceiveAd += () => events.Add("received");
        FlurryAdAgent.OnFailedToReceiveAd += err => events.Add("failed: " + err);
        FlurryAdAgent agent = MakeAgent(RuntimePlatform.Android, "KEY");
        agent.gameObject.SendMessage("Awake");
        agent.gameObject.SendMessage("Start");
        
        // With ads disabled, m's LoadError gives the reason "ads disabled", which its failure
        // report carries through to err.
        FlurryAdAndroid.Instance().DisableAd();
        FlurryAdAndroid.Instance().LoadBannerAd(1, 3);
        Assert.Equal(new[] { "received", "failed: ads disabled" }, events);
    }
    
    [Fact]
    public void InterstitialLevelHidesBannerAndShowsItBackWhenDismissed()
    {
        FlurryAdAgent agent = MakeAgent(RuntimePlatform.Android, "KEY");
        agent.autoLoadInterstitialAdOnLevelLoaded = true;
        agent.showInterstitialAdInScenes = new int[] { 2 };
        agent.gameObject.SendMessage("Awake");
        agent.gameObject.SendMessage("Start");
        List<string> events = new List<string>();
        FlurryAdAgent.OnAdHidden += () => events.Add("banner hidden");
        FlurryAdAgent.OnPresentScreenInterstitial += () => events.Add("interstitial shown");
        FlurryAdAgent.OnAdShown += () => events.Add("banner shown");
        FlurryAdAgent.OnDismissScreenInterstitial += () => events.Add("interstitial dismissed");
        
        Application.LoadLevel(2);
        // m.p sends the present and dismiss reports back to back, so "banner shown" before
        // "interstitial dismissed" expects the banner to be shown again while the dismiss report
        // is being handled.
        Assert.Equal(new[] { "banner hidden", "interstitial shown", "banner shown", "interstitial dismissed" }, events);
        Assert.True(m.i().bannerShown);
    }
}

/*
 * Checks the agent's Android calls by reading the fields m keeps after the Java bridge calls it:
 * the key trimmed for init, a blank key skipping init, the startup banner, a banner dropped when a
 * level leaves its scenes, and ads turned off and on.
 */
using UnityEngine;
using Xunit;

public class FlurryAdAndroidTests : SceneTest
{
    [Fact]
    public void StartReachesNativeWithTrimmedKeyAndBanner()
    {
        FlurryAdAgent agent = MakeAgent(RuntimePlatform.Android, "  KEY  ");
        agent.testMode = true;
        agent.gameObject.SendMessage("Awake");
        agent.gameObject.SendMessage("Start");
        
        m native = m.i();
        Assert.Equal("KEY", native.apiKey);
        Assert.True(native.testMode);
        Assert.True(native.bannerLoaded);
        Assert.Equal(1, native.bannerType);
        Assert.Equal(3, native.bannerLayout);
    }
    
    [Fact]
    public void LevelOutsideBannerScenesDestroysBanner()
    {
        FlurryAdAgent agent = MakeAgent(RuntimePlatform.Android, "KEY");
        agent.autoLoadBannerAdInScenes = new int[] { 0 };
        agent.gameObject.SendMessage("Awake");
        agent.gameObject.SendMessage("Start");
        Assert.True(m.i().bannerLoaded);
        
        // Level 1 is not in { 0 }, so the banner is expected to be dropped through m.n, which
        // clears bannerLoaded.
        Application.LoadLevel(1);
        Assert.False(m.i().bannerLoaded);
    }
    
    [Fact]
    public void KeyOfOnlySpacesSkipsInit()
    {
        FlurryAdAgent agent = MakeAgent(RuntimePlatform.Android, "   ");
        agent.gameObject.SendMessage("Awake");
        agent.gameObject.SendMessage("Start");
        
        // With apiKey still null, any load m gets fails with "not initialized", so no banner can
        // be loaded.
        Assert.Null(m.i().apiKey);
        Assert.False(m.i().bannerLoaded);
    }
    
    [Fact]
    public void DisableEnableAndIsAdEnabledAgreeThroughNative()
    {
        MakeAgent(RuntimePlatform.Android, "KEY").gameObject.SendMessage("Awake");
        FlurryAdAndroid android = FlurryAdAndroid.Instance();
        android.LoadBannerAd(1, 3);
        
        android.DisableAd();
        Assert.False(android.IsAdEnabled());
        Assert.False(m.i().bannerLoaded);
        android.EnableAd();
        Assert.True(android.IsAdEnabled());
    }
}

/*
 * Checks on iPhone that DisableAd and EnableAd change what IsAdEnabled reports, after the agent
 * has been sent only Awake.
 */
using UnityEngine;
using Xunit;

public class FlurryAdIOSTests : SceneTest
{
    [Fact]
    public void DisableEnableAndIsAdEnabledAgreeThroughNative()
    {
        MakeAgent(RuntimePlatform.IPhonePlayer, "KEY").gameObject.SendMessage("Awake");
        FlurryAdIOS ios = FlurryAdIOS.Instance();
        
        ios.DisableAd();
        Assert.False(ios.IsAdEnabled());
        ios.EnableAd();
        Assert.True(ios.IsAdEnabled());
    }
}

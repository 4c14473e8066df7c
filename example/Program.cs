// Plays Unity's part for the plug-in and no more: one scene object with the agent, set as a scene's
// inspector would, then the messages Unity sends it as levels load, focus changes and the app quits.
// Run: dotnet run --project example -- android KEY   (or ios)
using System;
using UnityEngine;

public static class Program
{
    public static int Main(string[] args)
    {
        // Needs exactly a platform word and a key: "android KEY" passes, while "windows KEY" or a
        // missing key prints the usage line and exits with 1.
        if(args.Length != 2 || (args[0] != "android" && args[0] != "ios"))
        {
            Console.WriteLine("usage: dotnet run --project example -- android|ios KEY");
            return 1;
        }
        // The plug-in reads Application.platform, which this engine lets a caller set; the check
        // above leaves only android or ios by this point.
        Application.platform = args[0] == "android" ? RuntimePlatform.Android : RuntimePlatform.IPhonePlayer;
        
        // The name matters: m reports native results by finding the object named FlurryAdAgent, so
        // under any other name those reports would reach no one.
        GameObject go = new GameObject("FlurryAdAgent");
        FlurryAdAgent agent = go.AddComponent<FlurryAdAgent>();
        agent.apiKeyAndroid = args[1];
        agent.apiKeyIOS = args[1];
        agent.adSpaceTopBannerAndroid = "TopBanner";
        agent.adSpaceBottomBannerAndroid = "BottomBanner";
        agent.adSpaceFullScreenAndroid = "FullScreen";
        agent.adSpaceTopBannerIOS = "TopBanner";
        agent.adSpaceBottomBannerIOS = "BottomBanner";
        agent.adSpaceFullScreenIOS = "FullScreen";
        agent.autoLoadBannerAd = true;
        agent.autoLoadBannerAdLayout = FlurryAdAgent.AdLayout.Bottom_Centered;
        // Levels 1 to 3 are loaded below, and the Android tests expect a level outside this list
        // to drop the banner, so in this run that happens on level 2.
        agent.autoLoadBannerAdInScenes = new int[] { 0, 1 };
        agent.autoLoadInterstitialAdOnLevelLoaded = true;
        agent.showInterstitialAdInScenes = new int[] { 2 };
        
        // The events are static and are subscribed before Awake and Start, so the reports from the
        // first loads are printed too.
        FlurryAdAgent.OnReceiveAd += () => Console.WriteLine("event OnReceiveAd");
        FlurryAdAgent.OnFailedToReceiveAd += err => Console.WriteLine("event OnFailedToReceiveAd: " + err);
        FlurryAdAgent.OnPresentScreen += () => Console.WriteLine("event OnPresentScreen");
        FlurryAdAgent.OnDismissScreen += () => Console.WriteLine("event OnDismissScreen");
        FlurryAdAgent.OnLeaveApplication += () => Console.WriteLine("event OnLeaveApplication");
        FlurryAdAgent.OnReceiveAdInterstitial += () => Console.WriteLine("event OnReceiveAdInterstitial");
        FlurryAdAgent.OnFailedToReceiveAdInterstitial += err => Console.WriteLine("event OnFailedToReceiveAdInterstitial: " + err);
        FlurryAdAgent.OnPresentScreenInterstitial += () => Console.WriteLine("event OnPresentScreenInterstitial");
        FlurryAdAgent.OnDismissScreenInterstitial += () => Console.WriteLine("event OnDismissScreenInterstitial");
        FlurryAdAgent.OnLeaveApplicationInterstitial += () => Console.WriteLine("event OnLeaveApplicationInterstitial");
        FlurryAdAgent.OnAdShown += () => Console.WriteLine("event OnAdShown");
        FlurryAdAgent.OnAdHidden += () => Console.WriteLine("event OnAdHidden");
        FlurryAdAgent.OnVideoAdFinished += () => Console.WriteLine("event OnVideoAdFinished");
        
        go.SendMessage("Awake");
        go.SendMessage("Start");
        // Each load destroys the objects not kept by DontDestroyOnLoad before sending
        // OnLevelWasLoaded, so the agent hears the level only if it kept itself, as
        // FlurryAdAgentTests expects.
        for(int level = 1; level <= 3; level++)
        {
            Console.WriteLine("load level " + level);
            Application.LoadLevel(level);
        }
        go.SendMessage("OnApplicationFocus", false);
        go.SendMessage("OnApplicationFocus", true);
        go.SendMessage("OnApplicationQuit");
        return 0;
    }
}

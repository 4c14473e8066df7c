// Stand-in for the Android native ad class that FlurryAdAndroid reaches through Unity's Java bridge (its
// RM_CLASS, whose static RM_INSTANCE method returns the one instance), which can't be had here. It has only
// the methods FlurryAdAndroid calls, under the names it calls, keeps the state they set and prints one line
// for each call. A load before init, or with ads disabled, fails and loads nothing. It reports back to the
// agent as a native ad layer does, by a message to the object "FlurryAdAgent".
using System;
using UnityEngine;
#pragma warning disable CS8981

public class m
{
    private static m _instance = null;
    
    public string apiKey = null;
    public string adSpaceTopBanner = null;
    public string adSpaceBottomBanner = null;
    public string adSpaceFullScreen = null;
    public bool testMode = false;
    public bool adEnabled = true;
    public bool bannerLoaded = false;
    public int bannerType = 0;
    public int bannerLayout = 0;
    public bool bannerShown = false;
    public bool interstitialLoaded = false;
    
    public static m i()
    {
        if(_instance == null)
        {
            _instance = new m();
        }
        return _instance;
    }
    
    public void a(string key, string topBanner, string bottomBanner, string fullScreen)
    {
        Print("a(" + key + ", " + topBanner + ", " + bottomBanner + ", " + fullScreen + ")");
        apiKey = key;
        adSpaceTopBanner = topBanner;
        adSpaceBottomBanner = bottomBanner;
        adSpaceFullScreen = fullScreen;
    }
    
    public void b(bool mode)
    {
        Print("b(" + mode + ")");
        testMode = mode;
    }
    
    public void c()
    {
        Print("c()");
    }
    
    public void d()
    {
        Print("d()");
    }
    
    public void j(int adType, int layout, bool hide)
    {
        string error = LoadError();
        Print("j(" + adType + ", " + layout + ", " + hide + ")" + (error == null ? "" : " failed: " + error));
        if(error == null)
        {
            bannerLoaded = true;
            bannerType = adType;
            bannerLayout = layout;
            bannerShown = !hide;
            Report("FlurryAdAgent_OnReceiveAd_Handler", null);
        }
        else
        {
            Report("FlurryAdAgent_OnFailedToReceiveAd_Handler", error);
        }
    }
    
    public void k()
    {
        Print("k()");
        bannerShown = bannerLoaded;
        if(bannerLoaded)
        {
            Report("FlurryAdAgent_OnAdShown_Handler", null);
        }
    }
    
    public void l()
    {
        Print("l()");
        bannerShown = false;
        if(bannerLoaded)
        {
            Report("FlurryAdAgent_OnAdHidden_Handler", null);
        }
    }
    
    public void n()
    {
        Print("n()");
        bannerLoaded = false;
        bannerShown = false;
    }
    
    public void o(bool hide)
    {
        string error = LoadError();
        Print("o(" + hide + ")" + (error == null ? "" : " failed: " + error));
        interstitialLoaded = error == null;
        if(error == null)
        {
            Report("FlurryAdAgent_OnReceiveAdInterstitial_Handler", null);
        }
        else
        {
            Report("FlurryAdAgent_OnFailedToReceiveAdInterstitial_Handler", error);
        }
    }
    
    public void p()
    {
        Print("p()" + (interstitialLoaded ? "" : " failed: nothing loaded"));
        if(interstitialLoaded)
        {
            interstitialLoaded = false;
            // There is no screen here for anyone to close, so the interstitial is dismissed at once.
            Report("FlurryAdAgent_OnPresentScreenInterstitial_Handler", null);
            Report("FlurryAdAgent_OnDismissScreenInterstitial_Handler", null);
        }
    }
    
    public void q()
    {
        Print("q()");
    }
    
    public void s()
    {
        Print("s()");
        adEnabled = false;
    }
    
    public void t()
    {
        Print("t()");
        adEnabled = true;
    }
    
    public bool u()
    {
        Print("u() = " + adEnabled);
        return adEnabled;
    }
    
    private string LoadError()
    {
        if(apiKey == null)
        {
            return "not initialized";
        }
        return adEnabled ? null : "ads disabled";
    }
    
    private static void Report(string handler, string value)
    {
        GameObject agent = GameObject.Find("FlurryAdAgent");
        if(agent == null)
        {
            return;
        }
        if(value == null)
        {
            agent.SendMessage(handler);
        }
        else
        {
            agent.SendMessage(handler, value);
        }
    }
    
    private static void Print(string call)
    {
        Console.WriteLine("android native: " + call);
    }
}

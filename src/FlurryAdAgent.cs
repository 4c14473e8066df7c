/*
 * Drives banner and interstitial ads from one persistent Unity component. Each request goes to
 * FlurryAdAndroid or FlurryAdIOS according to Application.platform, and no platform call is made
 * on any other platform. Awake keeps a single instance alive across scene loads and names it so
 * the platform classes can find it with GameObject.Find and read the Inspector fields below. Start
 * and OnLevelWasLoaded match a scene index against the configured lists to load, keep or destroy
 * the banner and to show an interstitial. Showing an interstitial hides the banner and sets a
 * flag, which the interstitial dismiss callback uses to show the banner again.
 */
using UnityEngine;
public class FlurryAdAgent : MonoBehaviour 
{
    
    // Events to process callback
    public delegate void OnReceiveAd_Delegate();
    /// <summary>
    /// Each event below keeps its subscribers in a private static delegate, so they are shared by
    /// every instance and outlive scene loads. A subscribing object stays referenced until it
    /// removes its handler. The matching private FlurryAdAgent_..._Handler method raises the event,
    /// and with no subscribers that method does nothing.
    /// </summary>
    private static OnReceiveAd_Delegate OnReceiveAd_Handler;
    public static event OnReceiveAd_Delegate OnReceiveAd
    {
        add
        {
            OnReceiveAd_Handler += value;
        }
        remove
        {
            OnReceiveAd_Handler -= value;
        }
    }
    
    public delegate void OnFailedToReceiveAd_Delegate(string err);
    private static OnFailedToReceiveAd_Delegate OnFailedToReceiveAd_Handler;
    public static event OnFailedToReceiveAd_Delegate OnFailedToReceiveAd
    {
        add
        {
            OnFailedToReceiveAd_Handler += value;
        }
        remove
        {
            OnFailedToReceiveAd_Handler -= value;
        }
    }
    
    public delegate void OnPresentScreen_Delegate();
    private static OnPresentScreen_Delegate OnPresentScreen_Handler;
    public static event OnPresentScreen_Delegate OnPresentScreen
    {
        add
        {
            OnPresentScreen_Handler += value;
        }
        remove
        {
            OnPresentScreen_Handler -= value;
        }
    }
    
    public delegate void OnDismissScreen_Delegate();
    private static OnDismissScreen_Delegate OnDismissScreen_Handler;
    public static event OnDismissScreen_Delegate OnDismissScreen
    {
        add
        {
            OnDismissScreen_Handler += value;
        }
        remove
        {
            OnDismissScreen_Handler -= value;
        }
    }
    
    public delegate void OnLeaveApplication_Delegate();
    private static OnLeaveApplication_Delegate OnLeaveApplication_Handler;
    public static event OnLeaveApplication_Delegate OnLeaveApplication
    {
        add
        {
            OnLeaveApplication_Handler += value;
        }
        remove
        {
            OnLeaveApplication_Handler -= value;
        }
    }
    
    public delegate void OnReceiveAdInterstitial_Delegate();
    private static OnReceiveAdInterstitial_Delegate OnReceiveAdInterstitial_Handler;
    public static event OnReceiveAdInterstitial_Delegate OnReceiveAdInterstitial
    {
        add
        {
            OnReceiveAdInterstitial_Handler += value;
        }
        remove
        {
            OnReceiveAdInterstitial_Handler -= value;
        }
    }
    
    public delegate void OnFailedToReceiveAdInterstitial_Delegate(string err);
    private static OnFailedToReceiveAdInterstitial_Delegate OnFailedToReceiveAdInterstitial_Handler;
    public static event OnFailedToReceiveAdInterstitial_Delegate OnFailedToReceiveAdInterstitial
    {
        add
        {
            OnFailedToReceiveAdInterstitial_Handler += value;
        }
        remove
        {
            OnFailedToReceiveAdInterstitial_Handler -= value;
        }
    }
    
    public delegate void OnPresentScreenInterstitial_Delegate();
    private static OnPresentScreenInterstitial_Delegate OnPresentScreenInterstitial_Handler;
    public static event OnPresentScreenInterstitial_Delegate OnPresentScreenInterstitial
    {
        add
        {
            OnPresentScreenInterstitial_Handler += value;
        }
        remove
        {
            OnPresentScreenInterstitial_Handler -= value;
        }
    }
    
    /// <summary>
    /// Subscribers run only after the agent has shown again any banner it hid before the
    /// interstitial appeared.
    /// </summary>
    public delegate void OnDismissScreenInterstitial_Delegate();
    private static OnDismissScreenInterstitial_Delegate OnDismissScreenInterstitial_Handler;
    public static event OnDismissScreenInterstitial_Delegate OnDismissScreenInterstitial
    {
        add
        {
            OnDismissScreenInterstitial_Handler += value;
        }
        remove
        {
            OnDismissScreenInterstitial_Handler -= value;
        }
    }
    
    public delegate void OnLeaveApplicationInterstitial_Delegate();
    private static OnLeaveApplicationInterstitial_Delegate OnLeaveApplicationInterstitial_Handler;
    public static event OnLeaveApplicationInterstitial_Delegate OnLeaveApplicationInterstitial
    {
        add
        {
            OnLeaveApplicationInterstitial_Handler += value;
        }
        remove
        {
            OnLeaveApplicationInterstitial_Handler -= value;
        }
    }
    
    public delegate void OnAdShown_Delegate();
    private static OnAdShown_Delegate OnAdShown_Handler;
    public static event OnAdShown_Delegate OnAdShown
    {
        add
        {
            OnAdShown_Handler += value;
        }
        remove
        {
            OnAdShown_Handler -= value;
        }
    }
    
    public delegate void OnAdHidden_Delegate();
    private static OnAdHidden_Delegate OnAdHidden_Handler;
    public static event OnAdHidden_Delegate OnAdHidden
    {
        add
        {
            OnAdHidden_Handler += value;
        }
        remove
        {
            OnAdHidden_Handler -= value;
        }
    }

    public delegate void OnVideoAdFinished_Delegate();
    private static OnVideoAdFinished_Delegate OnVideoAdFinished_Handler;
    public static event OnVideoAdFinished_Delegate OnVideoAdFinished
    {
        add
        {
            OnVideoAdFinished_Handler += value;
        }
        remove
        {
            OnVideoAdFinished_Handler -= value;
        }
    }
    
    // Enums
    public enum BannerAdType
    {
        /// <summary>
        /// The numeric value, not the name, is what reaches the platform LoadBannerAd call, so
        /// changing it changes what is requested.
        /// </summary>
        Universal_Banner    = 1,
    }
    
    public enum AdLayout
    {
        /// <summary>
        /// As with BannerAdType, these numbers are passed on as ints; Bottom_Centered is 3, not 1.
        /// </summary>
        Top_Centered        = 0,
        Bottom_Centered     = 3,
    }
    
    // Public members
    public string apiKeyAndroid = string.Empty;
    /// <summary>
    /// Each key is trimmed when its platform class reads the config, and an empty result skips Init
    /// entirely. For example "  " becomes "" and Init is not called, though testMode is still
    /// applied.
    /// </summary>
    public string apiKeyIOS = string.Empty;
    /// <summary>
    /// A null ad space name is sent to Init as an empty string.
    /// </summary>
    public string adSpaceTopBannerAndroid = string.Empty;
    public string adSpaceBottomBannerAndroid = string.Empty;
    public string adSpaceFullScreenAndroid = string.Empty;
    public string adSpaceTopBannerIOS = string.Empty;
    public string adSpaceBottomBannerIOS = string.Empty;
    public string adSpaceFullScreenIOS = string.Empty;
    public bool testMode = false;
    public bool autoLoadBannerAd = false;
    /// <summary>
    /// Scene build indices in which the banner stays loaded; an empty array means every scene.
    /// Start checks only for index 0, and OnLevelWasLoaded checks the loaded level.
    /// </summary>
    public int[] autoLoadBannerAdInScenes = new int[0];
    public BannerAdType autoLoadBannerAdType = BannerAdType.Universal_Banner;
    public AdLayout autoLoadBannerAdLayout = AdLayout.Top_Centered;
    /// <summary>
    /// When true, a scene change that still matches the banner list reloads the banner only if none
    /// is marked loaded. When false, it reloads on every such scene.
    /// </summary>
    public bool dontHideBannerAdWhenLoadingLevel = false;
    /// <summary>
    /// Enables both loading an interstitial in Start and showing one after each scene load that
    /// matches showInterstitialAdInScenes.
    /// </summary>
    public bool autoLoadInterstitialAdOnLevelLoaded = false;
    /// <summary>
    /// Scene indices that show an interstitial on load; an empty array means every scene. Nothing
    /// is shown unless autoLoadInterstitialAdOnLevelLoaded is true.
    /// </summary>
    public int[] showInterstitialAdInScenes = new int[0];
    
    // Private members
    private GameObject _smartAdAgentObj = null;
    /// <summary>
    /// Static so that an agent created by a later scene sees the first one and is destroyed by
    /// RetainGameObject. Being private and only ever set to true, it is never reset.
    /// </summary>
    private static bool _instanceFound = false;
    /// <summary>
    /// Tracks whether a banner was requested, so dontHide mode can skip a reload. It is set after
    /// each load and cleared only when a scene change destroys the banner.
    /// </summary>
    private bool _isBannerAdAlreadyLoaded = false;
    /// <summary>
    /// Set only by HideBannerAdForShowBack and cleared by ShowBannerAdBack, so a banner is re-shown
    /// once, and only if it was hidden for an interstitial.
    /// </summary>
    private bool _needToShowBack = false;

    // Private methods
    private void OnApplicationQuit()
    {
        // On Android the call is dropped unless a native helper was set in Awake.
        if(Application.platform == RuntimePlatform.Android)
        {
            FlurryAdAndroid.Instance().onDestroy();
        }
        else if(Application.platform == RuntimePlatform.IPhonePlayer)
        {
            FlurryAdIOS.Instance().onDestroy();
        }
    }
    
    private void OnApplicationFocus(bool isFocused)
    {
        // Focus changes are passed on for both platforms: true as focus got, false as focus lost.
        if(Application.platform == RuntimePlatform.Android)
        {
            if(isFocused)
                FlurryAdAndroid.Instance().onFocusGot();
            else
                FlurryAdAndroid.Instance().onFocusLost();
        }
        else if(Application.platform == RuntimePlatform.IPhonePlayer)
        {
            if(isFocused)
                FlurryAdIOS.Instance().onFocusGot();
            else
                FlurryAdIOS.Instance().onFocusLost();
        }
    }

    private void Awake()
    {
        // Must come first: it renames the object to "FlurryAdAgent" before SetNativeHelper runs
        // GrabConfigFromAgent, which finds the agent by that name.
        RetainGameObject(ref _instanceFound, gameObject, "FlurryAdAgent");
        if(Application.platform == RuntimePlatform.Android)
        {
            FlurryAdAndroid.Instance().SetNativeHelper(new FlurryAdNativeHelper());
        }
    }
    
    private void Start()
    {
        // Start matches the list against index 0 rather than the active scene. For example, {0, 2}
        // loads the banner here and {1, 2} does not.
        if(autoLoadBannerAd)
        {
            bool fitInScenes = false;
            if(autoLoadBannerAdInScenes.Length == 0)
            {
                fitInScenes = true;
            }
            else
            {
                for(int i = 0; i < autoLoadBannerAdInScenes.Length; i++)
                {
                    if(autoLoadBannerAdInScenes[i] == 0)
                    {
                        fitInScenes = true;
                        break;
                    }
                }
            }
            
            if(fitInScenes)
            {
                int adType = (int)autoLoadBannerAdType;
                int layout = (int)autoLoadBannerAdLayout;
                // Enum values go out as strings and LoadBannerAd parses them back. For example,
                // Universal_Banner with Bottom_Centered becomes "1", "3", "false", with hide
                // false.
                LoadBannerAd(adType.ToString(), layout.ToString(), "false");
                _isBannerAdAlreadyLoaded = true;
            } 
        }
        
        if(autoLoadInterstitialAdOnLevelLoaded)
        {
            // Only loads, passing hide as "true"; showing happens in OnLevelWasLoaded.
            LoadInterstitialAd("true");
        }
    }
    
    private void OnLevelWasLoaded(int level)
    {
        // Runs on each scene load with its build index and decides banner and interstitial
        // separately; an empty list matches every level.
        bool fitInScenes = false;
        bool showInterstitialAd = false;
        // Check if we need to show banner ad or not.
        if(autoLoadBannerAdInScenes.Length == 0)
        {
            fitInScenes = true;
        }
        else
        {
            for(int i = 0; i < autoLoadBannerAdInScenes.Length; i++)
            {
                if(level == autoLoadBannerAdInScenes[i])
                {
                    fitInScenes = true;
                    break;
                }
            }
        }
        
        // Check if we need to show interstitial ad or not.
        if(showInterstitialAdInScenes.Length == 0)
        {
            showInterstitialAd = true;
        }
        else
        {
            for(int i = 0; i < showInterstitialAdInScenes.Length; i++)
            {
                if(level == showInterstitialAdInScenes[i])
                {
                    showInterstitialAd = true;
                    break;
                }
            }
        }
        
        // Load banner ad if we want to do that
        if(fitInScenes)
        {
            // A matching scene loads nothing unless autoLoadBannerAd is set, whereas a
            // non-matching scene destroys the banner whatever that setting is.
            if(autoLoadBannerAd)
            {
                int adType = (int)autoLoadBannerAdType;
                int layout = (int)autoLoadBannerAdLayout;
                // Example with list {1, 2} in dontHide mode: level 1 requests the banner and level
                // 2 sees the flag and leaves it. Level 3 destroys it and clears the flag, so
                // returning to level 1 loads it again.
                if(dontHideBannerAdWhenLoadingLevel)
                {
                    if(!_isBannerAdAlreadyLoaded)
                    {
                        LoadBannerAd(adType.ToString(), layout.ToString(), "false");
                        _isBannerAdAlreadyLoaded = true;
                    }
                } 
                else
                {
                    LoadBannerAd(adType.ToString(), layout.ToString(), "false");
                    _isBannerAdAlreadyLoaded = true;
                }
            }
        }
        else
        {
            DestroyBannerAd();
            _isBannerAdAlreadyLoaded = false;
        }
        
        // Show interstitial ad
        if (showInterstitialAd)
        {
            if(autoLoadInterstitialAdOnLevelLoaded)
            {
                // The banner is hidden first, with the show-back flag set, so the interstitial
                // dismiss callback can restore it.
                HideBannerAdForShowBack();
                ShowInterstitialAd();
            }
        }
    }
    
    /// <summary>
    /// Each relay below checks for null first, since invoking a delegate with no subscribers would
    /// throw NullReferenceException.
    /// </summary>
    private void FlurryAdAgent_OnReceiveAd_Handler()
    {
        if(OnReceiveAd_Handler != null)
        {
            OnReceiveAd_Handler();
        }
    }
    
    private void FlurryAdAgent_OnFailedToReceiveAd_Handler(string err)
    {
        if(OnFailedToReceiveAd_Handler != null)
        {
            OnFailedToReceiveAd_Handler(err);
        }
    }
    
    private void FlurryAdAgent_OnPresentScreen_Handler()
    {
        if(OnPresentScreen_Handler != null)
        {
            OnPresentScreen_Handler();
        }
    }
    
    private void FlurryAdAgent_OnDismissScreen_Handler()
    {
        if(OnDismissScreen_Handler != null)
        {
            OnDismissScreen_Handler();
        }
    }
    
    private void FlurryAdAgent_OnLeaveApplication_Handler()
    {
        if(OnLeaveApplication_Handler != null)
        {
            OnLeaveApplication_Handler();
        }
    }
    
    private void FlurryAdAgent_OnReceiveAdInterstitial_Handler()
    {
        if(OnReceiveAdInterstitial_Handler != null)
        {
            OnReceiveAdInterstitial_Handler();
        }
    }
    
    private void FlurryAdAgent_OnFailedToReceiveAdInterstitial_Handler(string err)
    {
        if(OnFailedToReceiveAdInterstitial_Handler != null)
        {
            OnFailedToReceiveAdInterstitial_Handler(err);
        }
    }
    
    private void FlurryAdAgent_OnPresentScreenInterstitial_Handler()
    {
        if(OnPresentScreenInterstitial_Handler != null)
        {
            OnPresentScreenInterstitial_Handler();
        }
    }
    
    private void FlurryAdAgent_OnDismissScreenInterstitial_Handler()
    {
        // Restores a banner hidden for the interstitial before notifying subscribers, so the
        // restore happens even when nobody listens.
        ShowBannerAdBack();
        if(OnDismissScreenInterstitial_Handler != null)
        {
            OnDismissScreenInterstitial_Handler();
        }
    }
    
    private void FlurryAdAgent_OnLeaveApplicationInterstitial_Handler()
    {
        if(OnLeaveApplicationInterstitial_Handler != null)
        {
            OnLeaveApplicationInterstitial_Handler();
        }
    }
    
    private void FlurryAdAgent_OnAdShown_Handler()
    {
        if(OnAdShown_Handler != null)
        {
            OnAdShown_Handler();
        }
    }
    
    private void FlurryAdAgent_OnAdHidden_Handler()
    {
        if(OnAdHidden_Handler != null)
        {
            OnAdHidden_Handler();
        }
    }
    
    private void FlurryAdAgent_OnAdFinished_Handler(string adSpace)
    {
        if(OnVideoAdFinished_Handler != null)
        {
            OnVideoAdFinished_Handler();
        }
    }
    
    /// <summary>
    /// int.Parse and bool.Parse throw on text they cannot read, and fewer than three entries throw
    /// IndexOutOfRangeException. Callers must pass numeric enum strings and "true" or "false".
    /// </summary>
    private void LoadBannerAd(params string[] parms)
    {
        // (type, layout, hide) as strings, as Start and OnLevelWasLoaded send them.
        int adType = int.Parse(parms[0]);
        int layout = int.Parse(parms[1]);
        bool hide = bool.Parse(parms[2]);
        if(Application.platform == RuntimePlatform.Android)
        {
            FlurryAdAndroid.Instance().LoadBannerAd(adType, layout, hide);
        }
        else if(Application.platform == RuntimePlatform.IPhonePlayer)
        {
            FlurryAdIOS.Instance().LoadBannerAd(adType, layout, hide);
        }
    }
    
	private void HideBannerAd()
    {
        if(Application.platform == RuntimePlatform.Android)
        {
            FlurryAdAndroid.Instance().HideBannerAd();
        }
        else if(Application.platform == RuntimePlatform.IPhonePlayer)
        {
            FlurryAdIOS.Instance().HideBannerAd();
        }
    }
    
    private void ShowBannerAd()
    {
        if(Application.platform == RuntimePlatform.Android)
        {
            FlurryAdAndroid.Instance().ShowBannerAd();
        }
        else if(Application.platform == RuntimePlatform.IPhonePlayer)
        {
            FlurryAdIOS.Instance().ShowBannerAd();
        }
    }
    
    private void DestroyBannerAd()
    {
        if(Application.platform == RuntimePlatform.Android)
        {
            FlurryAdAndroid.Instance().DestroyBannerAd();
        }
        else if(Application.platform == RuntimePlatform.IPhonePlayer)
        {
            FlurryAdIOS.Instance().DestroyBannerAd();
        }
    }
    
    private void LoadInterstitialAd(params string[] parms)
    {
        // Expects one entry that bool.Parse accepts, such as "true" from Start.
        bool hide = bool.Parse(parms[0]);
        if(Application.platform == RuntimePlatform.Android)
        {
            FlurryAdAndroid.Instance().LoadInterstitialAd(hide);
        }
        else if(Application.platform == RuntimePlatform.IPhonePlayer)
        {
            FlurryAdIOS.Instance().LoadInterstitialAd(hide);
        }
    }
    
    private void ShowInterstitialAd()
    {
        if(Application.platform == RuntimePlatform.Android)
        {
            FlurryAdAndroid.Instance().ShowInterstitialAd();
        }
        else if(Application.platform == RuntimePlatform.IPhonePlayer)
        {
            FlurryAdIOS.Instance().ShowInterstitialAd();
        }
    }
    
    /// <summary>
    /// Sets the flag before hiding so ShowBannerAdBack knows this hide was temporary.
    /// </summary>
    private void HideBannerAdForShowBack()
    {
        _needToShowBack = true;
        HideBannerAd();
    }
    
    private void ShowBannerAdBack()
    {
        // Clears the flag before showing, so a second dismiss callback does not show the banner
        // again.
        if(_needToShowBack)
        {
            _needToShowBack = false;
            ShowBannerAd();
        }
    }
    
    // Utilities / mothods
    public static void RetainGameObject(ref bool instanceFound, GameObject go, string goName)
   {
       // Keeps the first object passed with a given flag and destroys any later one. A null object
       // changes nothing, not even the flag.
       if (go == null)
       {
           return;
       }
       if (instanceFound)
       {
           Destroy(go);
           return;
       }
       instanceFound = true;
       // A null name leaves the object's name unchanged, so GameObject.Find("FlurryAdAgent") in
       // the platform classes would find it only if it already had that name.
       if (goName != null)
       {
           go.name = goName;
       }
       // ensure entirety of parent-hierarchy loaded before proceeding
       Transform parent = go.transform.parent;
       // DontDestroyOnLoad acts on root objects, so each ancestor is marked as well, keeping the
       // whole hierarchy alive across scene loads.
       while (parent != null)
       {
           GameObject parentObj = parent.gameObject;
           if (parentObj != null)
           {
               DontDestroyOnLoad(parentObj);
           }
           parent = parent.parent;
       }
       DontDestroyOnLoad(go);
   }
}

/*
 * Wraps Android ad calls behind a lazily created singleton that sends each request through an
 * IFlurryAdNativeHelper, naming the method with one of the constant strings below. Nothing is sent
 * until SetNativeHelper installs a helper. That call also creates the instance on the helper and
 * then reads the agent's Inspector settings to call Init and SetTestMode. Every public call is
 * skipped unless the platform is Android and a helper is set.
 */
using UnityEngine;
using System;

public class FlurryAdAndroid		
{
	// Internal static constants
	private const string RM_CLASS = "m";
	/// <summary>
	/// Each public method passes one of these strings to the helper as the method name; RM_CLASS
	/// and RM_INSTANCE go to CreateInstance instead.
	/// </summary>
	private const string RM_INSTANCE = "i";
	private const string RM_INIT = "a";
	private const string RM_SET_TEST_MODE = "b";
	private const string RM_ON_FOCUS_GOT = "c";
	private const string RM_ON_FOCUS_LOST = "d";
	private const string RM_LOAD_BANNER_AD = "j";
	private const string RM_SHOW_BANNER_AD = "k";
	private const string RM_HIDE_BANNER_AD = "l";
	private const string RM_DESTROY_BANNER_AD = "n";
	private const string RM_LOAD_INTERSTITIAL_AD = "o";
	private const string RM_SHOW_INTERSTITIAL_AD = "p";
	private const string RM_ON_DESTROY = "q";
	private const string RM_REPOSITION_BANNER_AD = "r";
	private const string RM_DISABLE_AD = "s";
	private const string RM_ENABLE_AD = "t";
	private const string RM_IS_AD_ENABLED = "u";
	
	// Internal static constants for getItem()
	private const string RM_GET_ITEM_DELIMITER = "z";
	
	// Fields
	private IFlurryAdNativeHelper _nativeHelper = null;
	
	/// <summary>
	/// Private so the only instance comes from Instance().
	/// </summary>
	private FlurryAdAndroid()
	{
		
	}
	
	// Singleton core implememnts
	private static FlurryAdAndroid _instance = null;
	
	/// <summary>
	/// Reads the agent found by name and passes its Android key, ad spaces and test mode on.
	/// Without an agent object or component, nothing is sent.
	/// </summary>
	private void GrabConfigFromAgent()
	{
		if(_instance == null)
		{
			return;
		}
		
		GameObject go = GameObject.Find("FlurryAdAgent");
		if (go != null)
		{
			FlurryAdAgent agent = go.GetComponent<FlurryAdAgent>();
			if(agent != null)
			{
				if(agent.apiKeyAndroid != string.Empty)
				{
					agent.apiKeyAndroid = agent.apiKeyAndroid.Trim();
				}
				
				if(agent.apiKeyAndroid != string.Empty)
				{
					Init(agent.apiKeyAndroid, agent.adSpaceTopBannerAndroid, agent.adSpaceBottomBannerAndroid, agent.adSpaceFullScreenAndroid);
				}
				
				if(agent.testMode)
				{
					SetTestMode(true);
				}
			}
		}
	}
	
	/// <summary>
	/// Unlike FlurryAdIOS.Instance, creating the singleton reads no config; that waits for
	/// SetNativeHelper.
	/// </summary>
	static public FlurryAdAndroid Instance()
	{
		if(_instance == null)
		{
			_instance = new FlurryAdAndroid();
		}
		
		return _instance;
	}
	
	// Public methods
	public void SetNativeHelper(IFlurryAdNativeHelper helper)
	{
		_nativeHelper = helper;
		// The instance is created before GrabConfigFromAgent so that the Init and SetTestMode
		// calls it makes have a helper to go through. Calling this again replaces the helper and
		// repeats both steps.
		_nativeHelper.CreateInstance(RM_CLASS, RM_INSTANCE);
		GrabConfigFromAgent();
	}
	
	public void Init(string apiKey, string adSpaceTopBanner, string adSpaceBottomBanner, string adSpaceFullScreen)
	{
		if(Application.platform == RuntimePlatform.Android && _nativeHelper != null && apiKey != null)
		{
			// Null ad spaces become empty strings before the call; a null key skips Init.
			if(adSpaceTopBanner == null) adSpaceTopBanner = "";
			if(adSpaceBottomBanner == null) adSpaceBottomBanner = "";
			if(adSpaceFullScreen == null) adSpaceFullScreen = "";
			_nativeHelper.Call(RM_INIT, apiKey, adSpaceTopBanner, adSpaceBottomBanner, adSpaceFullScreen);
		}
	}
	
	public void SetTestMode(bool testMode)
	{
		if(Application.platform == RuntimePlatform.Android && _nativeHelper != null)
		{
			_nativeHelper.Call(RM_SET_TEST_MODE, testMode);
		}
	}
	
	public void LoadBannerAd(int adType, int layout, bool hide=false)
	{
		if(Application.platform == RuntimePlatform.Android && _nativeHelper != null)
		{
			_nativeHelper.Call(RM_LOAD_BANNER_AD, adType, layout, hide);
		}
	}
	
	public void ShowBannerAd()
	{
		if(Application.platform == RuntimePlatform.Android && _nativeHelper != null)
		{
			_nativeHelper.Call(RM_SHOW_BANNER_AD);
		}
	}
	
	public void HideBannerAd()
	{
		if(Application.platform == RuntimePlatform.Android && _nativeHelper != null)
		{
			_nativeHelper.Call(RM_HIDE_BANNER_AD);
		}
	}
	
	public void DestroyBannerAd()
	{
		if(Application.platform == RuntimePlatform.Android && _nativeHelper != null)
		{
			_nativeHelper.Call(RM_DESTROY_BANNER_AD);
		}
	}
	
	public void LoadInterstitialAd(bool hide=false)
	{
		if(Application.platform == RuntimePlatform.Android && _nativeHelper != null)
		{
			_nativeHelper.Call(RM_LOAD_INTERSTITIAL_AD, hide);
		}
	}
	
	public void ShowInterstitialAd()
	{
		if(Application.platform == RuntimePlatform.Android && _nativeHelper != null)
		{
			_nativeHelper.Call(RM_SHOW_INTERSTITIAL_AD);
		}
	}
	
	public void DisableAd()
	{
		if(Application.platform == RuntimePlatform.Android && _nativeHelper != null)
		{
			// The banner is destroyed before ads are disabled, the same order as on iOS.
			_nativeHelper.Call(RM_DESTROY_BANNER_AD);
			_nativeHelper.Call(RM_DISABLE_AD);
		}
	}
	
	public void EnableAd()
	{
		if(Application.platform == RuntimePlatform.Android && _nativeHelper != null)
		{
			_nativeHelper.Call(RM_ENABLE_AD);
		}
	}
	
	public bool IsAdEnabled()
	{
		// Defaults to true when no helper call is made, for example in the editor or before a
		// helper is set.
		bool ret = true;
		
		if(Application.platform == RuntimePlatform.Android && _nativeHelper != null)
		{
			ret = _nativeHelper.Call<bool>(RM_IS_AD_ENABLED);
		}
		
		return ret;
	}
	
	public void onFocusGot()
	{
		if(Application.platform == RuntimePlatform.Android && _nativeHelper != null)
		{
			_nativeHelper.Call(RM_ON_FOCUS_GOT);
		}
	}
	
	public void onFocusLost()
	{
		if(Application.platform == RuntimePlatform.Android && _nativeHelper != null)
		{
			_nativeHelper.Call(RM_ON_FOCUS_LOST);
		}
	}
	
	public void onDestroy()
	{
		if(Application.platform == RuntimePlatform.Android && _nativeHelper != null)
		{
			_nativeHelper.Call(RM_ON_DESTROY);
		}
	}
}

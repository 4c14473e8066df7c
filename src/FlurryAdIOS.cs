/*
 * Exposes the iOS ad functions linked into the player through DllImport("__Internal") as a lazily
 * created singleton. The first call to Instance() finds the agent by name and passes its iOS key,
 * ad spaces and test mode to Init and SetTestMode. The agent must therefore already exist and be
 * named by then, and later calls never read the config again. Each public method calls its
 * function only when running as IPhonePlayer and otherwise does nothing, except IsAdEnabled, which
 * then returns true.
 */
using UnityEngine;
using System.Runtime.InteropServices;

public class FlurryAdIOS
{
	// c functions
	[DllImport ("__Internal")]
	private static extern void _em_FlurryAd_Init(string apiKey,
		                                         string adSpaceTopBanner, string adSpaceBottomBanner, string adSpaceFullScreen);
	
	[DllImport ("__Internal")]
	private static extern void _em_FlurryAd_SetTestMode(bool testMode);
	
	[DllImport ("__Internal")]
	private static extern void _em_FlurryAd_LoadBannerAd(int adType, int layout, bool hide);
	
	[DllImport ("__Internal")]
	private static extern void _em_FlurryAd_ShowBannerAd();
	
	[DllImport ("__Internal")]
	private static extern void _em_FlurryAd_HideBannerAd();
	
	[DllImport ("__Internal")]
	private static extern void _em_FlurryAd_DestroyBannerAd();
	
	[DllImport ("__Internal")]
	private static extern void _em_FlurryAd_LoadInterstitialAd(bool hide);
	
	[DllImport ("__Internal")]
	private static extern void _em_FlurryAd_ShowInterstitialAd();
	
	[DllImport ("__Internal")]
	private static extern void _em_FlurryAd_DisableAd();
	
	[DllImport ("__Internal")]
	private static extern void _em_FlurryAd_EnableAd();
	
	[DllImport ("__Internal")]
	private static extern bool _em_FlurryAd_IsAdEnabled();
	
	[DllImport ("__Internal")]
	private static extern void _em_FlurryAd_onFocusGot();
	
	[DllImport ("__Internal")]
	private static extern void _em_FlurryAd_onFocusLost();
	
	[DllImport ("__Internal")]
	private static extern void _em_FlurryAd_onDestroy();
	
	
#region Singleton
	/// <summary>
	/// Private so the only instance comes from Instance().
	/// </summary>
	private FlurryAdIOS()
	{
		
	}
	
	// Singleton core implememnts
	private static FlurryAdIOS _instance = null;
#endregion
	
	/// <summary>
	/// An apiKeyIOS made only of spaces trims to empty and skips Init, but test mode is still set.
	/// </summary>
	private void GrabConfigFromAgent()
	{
		// Grab all need setup config right here, so IOS could not be configed during Runtime
		GameObject go = GameObject.Find("FlurryAdAgent");
		if (go != null)
		{
			FlurryAdAgent agent = go.GetComponent<FlurryAdAgent>();
			if(agent != null)
			{
				if(agent.apiKeyIOS != string.Empty)
				{
					agent.apiKeyIOS = agent.apiKeyIOS.Trim();
				}
				
				if(agent.apiKeyIOS != string.Empty)
				{
					Init(agent.apiKeyIOS, agent.adSpaceTopBannerIOS, agent.adSpaceBottomBannerIOS, agent.adSpaceFullScreenIOS);
				}
				
				if(agent.testMode)
				{
					SetTestMode(true);
				}
			}
		}
	}
	
	static public FlurryAdIOS Instance()
	{
		if(_instance == null)
		{
			_instance = new FlurryAdIOS();
			// Config is read only here, once, when the singleton is first made; an agent added
			// later is never read.
			_instance.GrabConfigFromAgent();
		}
		
		return _instance;
	}
	
	public void Init(string apiKey, string adSpaceTopBanner, string adSpaceBottomBanner, string adSpaceFullScreen)
	{
		// A null key skips Init; null ad spaces become empty strings, so the function always
		// receives a string.
		if(Application.platform == RuntimePlatform.IPhonePlayer && apiKey != null)
		{
			if(adSpaceTopBanner == null) adSpaceTopBanner = "";
			if(adSpaceBottomBanner == null) adSpaceBottomBanner = "";
			if(adSpaceFullScreen == null) adSpaceFullScreen = "";
			 _em_FlurryAd_Init(apiKey, adSpaceTopBanner, adSpaceBottomBanner, adSpaceFullScreen);
		}
	}
	
	public void SetTestMode(bool testMode)
	{
		if(Application.platform == RuntimePlatform.IPhonePlayer)
		{
			 _em_FlurryAd_SetTestMode(testMode);
		}
	}
	
	public void LoadBannerAd(int adType, int layout, bool hide=false)
	{
		if(Application.platform == RuntimePlatform.IPhonePlayer)
		{
			 // adType and layout arrive as the raw enum numbers sent by FlurryAdAgent.
			 _em_FlurryAd_LoadBannerAd(adType, layout, hide);
		}
	}
	
	public void ShowBannerAd()
	{
		if(Application.platform == RuntimePlatform.IPhonePlayer)
		{
			 _em_FlurryAd_ShowBannerAd();
		}
	}
	
	public void HideBannerAd()
	{
		if(Application.platform == RuntimePlatform.IPhonePlayer)
		{
			 _em_FlurryAd_HideBannerAd();
		}
	}
	
	public void DestroyBannerAd()
	{
		if(Application.platform == RuntimePlatform.IPhonePlayer)
		{
			 _em_FlurryAd_DestroyBannerAd();
		}
	}
	
	public void LoadInterstitialAd(bool hide=false)
	{
		if(Application.platform == RuntimePlatform.IPhonePlayer)
		{
			 _em_FlurryAd_LoadInterstitialAd(hide);
		}
	}
	
	public void ShowInterstitialAd()
	{
		if(Application.platform == RuntimePlatform.IPhonePlayer)
		{
			 _em_FlurryAd_ShowInterstitialAd();
		}
	}
	
	public void DisableAd()
	{
		if(Application.platform == RuntimePlatform.IPhonePlayer)
		{
			 // Destroys the banner before disabling ads.
			 _em_FlurryAd_DestroyBannerAd();
			 _em_FlurryAd_DisableAd();
		}
	}
	
	public void EnableAd()
	{
		if(Application.platform == RuntimePlatform.IPhonePlayer)
		{
			 _em_FlurryAd_EnableAd();
		}
	}
	
	public bool IsAdEnabled()
	{
		// Stays true off iOS, for example in the editor.
		bool ret = true;
		
		if(Application.platform == RuntimePlatform.IPhonePlayer)
		{
			 ret = _em_FlurryAd_IsAdEnabled();
		}
		
		return  ret;
	}
	
	public void onFocusGot()
	{
		// Called from FlurryAdAgent.OnApplicationFocus; onDestroy below is called from
		// OnApplicationQuit.
		if(Application.platform == RuntimePlatform.IPhonePlayer)
		{
			 _em_FlurryAd_onFocusGot();
		}
	}
	
	public void onFocusLost()
	{
		if(Application.platform == RuntimePlatform.IPhonePlayer)
		{
			 _em_FlurryAd_onFocusLost();
		}
	}
	
	public void onDestroy()
	{
		if(Application.platform == RuntimePlatform.IPhonePlayer)
		{
			_em_FlurryAd_onDestroy();
		}
	}
}

/* Stand-in for the native functions that FlurryAdIOS calls through DllImport("__Internal"), which are
 * linked into an iOS app and can't be had here. Built as lib__Internal.so beside the program, which is
 * what .NET loads for "__Internal". It keeps the state that the calls set and prints one line for each
 * call; a load before init, or with ads disabled, loads nothing. A C# bool crosses as a 4-byte int. */
#include <stdio.h>

static char api_key[256];
static char ad_space_top_banner[256];
static char ad_space_bottom_banner[256];
static char ad_space_full_screen[256];
static int initialized = 0;
static int test_mode = 0;
static int ad_enabled = 1;
static int banner_loaded = 0;
static int banner_type = 0;
static int banner_layout = 0;
static int banner_shown = 0;
static int interstitial_loaded = 0;

static void print_call(const char *call)
{
    printf("ios native: %s\n", call);
    fflush(stdout);
}

static int can_load(void)
{
    return initialized && ad_enabled;
}

void _em_FlurryAd_Init(const char *apiKey, const char *adSpaceTopBanner, const char *adSpaceBottomBanner, const char *adSpaceFullScreen)
{
    snprintf(api_key, sizeof api_key, "%s", apiKey);
    snprintf(ad_space_top_banner, sizeof ad_space_top_banner, "%s", adSpaceTopBanner);
    snprintf(ad_space_bottom_banner, sizeof ad_space_bottom_banner, "%s", adSpaceBottomBanner);
    snprintf(ad_space_full_screen, sizeof ad_space_full_screen, "%s", adSpaceFullScreen);
    initialized = 1;
    printf("ios native: Init(%s, %s, %s, %s)\n", api_key, ad_space_top_banner, ad_space_bottom_banner, ad_space_full_screen);
    fflush(stdout);
}

void _em_FlurryAd_SetTestMode(int testMode)
{
    test_mode = testMode;
    print_call(test_mode ? "SetTestMode(true)" : "SetTestMode(false)");
}

void _em_FlurryAd_LoadBannerAd(int adType, int layout, int hide)
{
    int loads = can_load();
    printf("ios native: LoadBannerAd(%d, %d, %s)%s\n", adType, layout, hide ? "true" : "false", loads ? "" : " loaded nothing");
    fflush(stdout);
    if(loads)
    {
        banner_loaded = 1;
        banner_type = adType;
        banner_layout = layout;
        banner_shown = !hide;
    }
}

void _em_FlurryAd_ShowBannerAd(void)
{
    banner_shown = banner_loaded;
    print_call("ShowBannerAd()");
}

void _em_FlurryAd_HideBannerAd(void)
{
    banner_shown = 0;
    print_call("HideBannerAd()");
}

void _em_FlurryAd_DestroyBannerAd(void)
{
    banner_loaded = 0;
    banner_shown = 0;
    print_call("DestroyBannerAd()");
}

void _em_FlurryAd_LoadInterstitialAd(int hide)
{
    interstitial_loaded = can_load();
    print_call(interstitial_loaded ? "LoadInterstitialAd()" : "LoadInterstitialAd() loaded nothing");
}

void _em_FlurryAd_ShowInterstitialAd(void)
{
    print_call(interstitial_loaded ? "ShowInterstitialAd()" : "ShowInterstitialAd() nothing loaded");
    interstitial_loaded = 0;
}

void _em_FlurryAd_DisableAd(void)
{
    ad_enabled = 0;
    print_call("DisableAd()");
}

void _em_FlurryAd_EnableAd(void)
{
    ad_enabled = 1;
    print_call("EnableAd()");
}

int _em_FlurryAd_IsAdEnabled(void)
{
    print_call(ad_enabled ? "IsAdEnabled() = true" : "IsAdEnabled() = false");
    return ad_enabled;
}

void _em_FlurryAd_onFocusGot(void)
{
    print_call("onFocusGot()");
}

void _em_FlurryAd_onFocusLost(void)
{
    print_call("onFocusLost()");
}

void _em_FlurryAd_onDestroy(void)
{
    print_call("onDestroy()");
}

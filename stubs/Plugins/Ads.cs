// Stand-in for the ad plug-ins: Chartboost with ChartboostAndroidManager, and AdMobAndroid with
// its enums and AdMobAndroidManager. An interstitial is made ready when cached and closes as soon
// as it is shown; banners are printed.
using System;
using System.Collections.Generic;

public static class Chartboost
{
    private static readonly List<string> ms_lstCached = new List<string>( );

    public static event Action<string> didCacheInterstitialEvent;
    /// <summary>
    /// Never raised here, as caching cannot fail in this stub; the Chartboost plug-in raises it
    /// when an ad does not load.
    /// </summary>
    public static event Action<string, string> didFailToCacheInterstitialEvent;
    public static event Action<string, string> didFinishInterstitialEvent;
    /// <summary>
    /// The rewarded video events are never raised in this stub.
    /// </summary>
    public static event Action<string> didCacheRewardedVideoEvent;
    public static event Action<string, string> didFailToLoadRewardedVideoEvent;
    public static event Action<string, string> didFinishRewardedVideoEvent;
    public static event Action<int> didCompleteRewardedVideoEvent;

    public static void init( string p_strAppID, string p_strAppSignature, string p_strAmazonAppID, string p_strAmazonAppSignature, bool shouldRequestInterstitialsInFirstSession )
    {
    }

    public static void cacheInterstitial( string p_strLocation )
    {
        if( !ms_lstCached.Contains( p_strLocation ) )
            ms_lstCached.Add( p_strLocation );
        didCacheInterstitialEvent?.Invoke( p_strLocation );
        ChartboostAndroidManager.vRaiseDidCacheInterstitial( p_strLocation );
    }

    public static bool hasCachedInterstitial( string p_strLocation )
    {
        return ms_lstCached.Contains( p_strLocation );
    }

    public static void showInterstitial( string p_strLocation )
    {
        Console.WriteLine( "[ad] interstitial shown at " + p_strLocation + ", and closed" );
        ms_lstCached.Remove( p_strLocation );
        didFinishInterstitialEvent?.Invoke( p_strLocation, "closed" );
        ChartboostAndroidManager.vRaiseDidFinishInterstitial( p_strLocation, "closed" );
    }
}

public static class ChartboostAndroidManager
{
    public static event Action<string> didCacheInterstitialEvent;
    public static event Action<string, string> didFailToCacheInterstitialEvent;
    public static event Action<string, string> didFinishInterstitialEvent;

    internal static void vRaiseDidCacheInterstitial( string p_strLocation ) { didCacheInterstitialEvent?.Invoke( p_strLocation ); }
    internal static void vRaiseDidFinishInterstitial( string p_strLocation, string p_strReason ) { didFinishInterstitialEvent?.Invoke( p_strLocation, p_strReason ); }
}

public enum AdMobAndroidAd
{
    phone320x50
}

public enum AdMobAdPlacement
{
    BottomCenter
}

public static class AdMobAndroid
{
    public static void createBanner( string p_strUnitID, AdMobAndroidAd p_eType, AdMobAdPlacement p_ePlacement )
    {
        Console.WriteLine( "[ad] banner " + p_eType + " at " + p_ePlacement );
    }

    public static void refreshAd( )
    {
        Console.WriteLine( "[ad] banner refreshed" );
    }

    public static void destroyBanner( )
    {
        Console.WriteLine( "[ad] banner removed" );
    }
}

public static class AdMobAndroidManager
{
    /// <summary>
    /// None of these events fire in this stub; the AdMob plug-in raises them as banners load, fail
    /// or open.
    /// </summary>
    public static event Action dismissingScreenEvent;
    public static event Action<string> failedToReceiveAdEvent;
    public static event Action leavingApplicationEvent;
    public static event Action presentingScreenEvent;
    public static event Action receivedAdEvent;
}

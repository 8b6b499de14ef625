using UnityEngine;

/// <summary>
/// This class stores all of the game's global NON Player data such as player actions, achievements, and the client-side server copy
/// </summary>
public class CGlobals : CSingletonComponent<CGlobals>
{
    /////////////////
    // member data //
    /////////////////

    public static CProfileInfo  Profile         = new CProfileInfo( );
    public static CInterimData  InterimData     = new CInterimData( );

    //////////////////////
    // monobehaviour API//
    //////////////////////

    protected void Start( )
    {
        switch( Application.systemLanguage )
        {
            case SystemLanguage.English:
                Localization.language = "English";
                break;
            case SystemLanguage.French:
                Localization.language = "French";
                break;
        }

        vLoadActiveProfile( );

        TwitterCombo.init( "YOUR_TWITTER_CONSUMER_KEY", "YOUR_TWITTER_CONSUMER_SECRET" );
        FacebookCombo.init( );

        PlayGameServices.enableDebugLog( true );
        PlayGameServices.init( "YOUR_GOOGLE_PLAY_APP_ID", false, true, true );
        PlayGameServices.authenticate( );

        System.Collections.Generic.List<string> aSKUs = CIAPDataManager.lstSKU( );

        IAP.init( "YOUR_GOOGLE_PLAY_LICENSE_PUBLIC_KEY" );
        IAP.requestProductData( aSKUs.ToArray( ), aSKUs.ToArray( ), 
                                aSKUs.ToArray( ), p_lstProducts =>
                                {
                                    Debug.Log( "Product list received" );

                                    Prime31.Utils.logObject( p_lstProducts );
                                } );

        // intialize chartboost
        #if UNITY_IOS
        Chartboost.init( "YOUR_CHARTBOOST_IOS_APP_ID", "YOUR_CHARTBOOST_IOS_APP_SIGNATURE", "YOUR_CHARTBOOST_AMAZON_APP_ID", "YOUR_CHARTBOOST_AMAZON_APP_SIGNATURE", shouldRequestInterstitialsInFirstSession: true );
        #elif UNITY_ANDROID
        Chartboost.init( "YOUR_CHARTBOOST_ANDROID_APP_ID", "YOUR_CHARTBOOST_ANDROID_APP_SIGNATURE", "YOUR_CHARTBOOST_AMAZON_APP_ID", "YOUR_CHARTBOOST_AMAZON_APP_SIGNATURE", shouldRequestInterstitialsInFirstSession: true );
        #endif

        GameThrive.Init( "YOUR_GAMETHRIVE_APP_ID",
                         ( Application.platform == RuntimePlatform.Android ? "YOUR_GOOGLE_PLAY_APP_ID" : null ),
                         vOnHandleNotification,
                         true );
    }

    protected void OnApplicationFocus( bool p_fFocus )
    {
        if( p_fFocus )
        {
            // not sure why we need to explicitly setup our callbacks even though they weren't torn down
            vSetupCallbacks( );

            FlurryCombo.vStartSession( ( Application.platform == RuntimePlatform.IPhonePlayer ? "YOUR_FLURRY_IOS_API_KEY" : "YOUR_FLURRY_ANDROID_API_KEY" ), false, true );
        }
        else
        {
            vTearDownCallbacks( );

            FlurryCombo.vEndSession( );

            vSaveActiveProfile( );
        }
    }

    /// <summary>
    /// Loads the user's profile from their device
    /// </summary>
    public void vLoadActiveProfile()
    {
        CProfileSaver.vLoadProfileData( );
    }

    /// <summary>
    /// Saves the user's profile to their device
    /// </summary>
    public void vSaveActiveProfile( )
    {
        CProfileSaver.vSaveProfileData( );
    }

    //////////////////////////
    // delegate subscribers //
    //////////////////////////

    private void vSetupCallbacks( )
    {
        // listen to some events
        // Game Play Services events
        GPGManager.authenticationSucceededEvent += vOnAuthenticationSucceededEvent;
        GPGManager.authenticationFailedEvent += vOnAuthenticationFailedEvent;
        GPGManager.licenseCheckFailedEvent += vOnLicenseCheckFailedEvent;
        GPGManager.unlockAchievementFailedEvent += vOnUnlockAchievementFailedEvent;
        GPGManager.unlockAchievementSucceededEvent += vOnUnlockAchievementSucceededEvent;
        GPGManager.incrementAchievementFailedEvent += vOnIncrementAchievementFailedEvent;
        GPGManager.incrementAchievementSucceededEvent += vOnIncrementAchievementSucceededEvent;
        GPGManager.submitScoreFailedEvent += vOnSubmitScoreFailedEvent;
        GPGManager.submitScoreSucceededEvent += vOnSubmitScoreSucceededEvent;
        #if UNITY_IOS
        #elif UNITY_ANDROID
        GameCircleManager.gameCircleNotReadyEvent += vGameCircleNotReady;
        GameCircleManager.gameCircleReadyEvent += vGameCircleReady;
        GameCircleManager.achievementFailedEvent += vOnAchievementFailedEvent;
        GameCircleManager.achievementSucceededEvent += vOnAchievementSucceededEvent;
        #endif

        Chartboost.didCacheInterstitialEvent += vOnDidCacheInterstitialEvent;
        Chartboost.didFailToCacheInterstitialEvent += vOnDidFailToCacheInterstitialEvent;
        Chartboost.didFinishInterstitialEvent += vOnDidFinishInterstitialEvent;
        Chartboost.didCacheRewardedVideoEvent += vOnDidCacheRewardedVideoEvent;
        Chartboost.didFailToLoadRewardedVideoEvent += vOnDidFailToLoadRewardedVideoEvent;
        Chartboost.didFinishRewardedVideoEvent += vOnDidFinishRewardedVideoEvent;
        Chartboost.didCompleteRewardedVideoEvent += vOnDidCompleteRewardedVideoEvent;
    }

    private void vTearDownCallbacks( )
    {
        // Unsubscribes to some events
        // Game Play Services events
        GPGManager.authenticationSucceededEvent -= vOnAuthenticationSucceededEvent;
        GPGManager.authenticationFailedEvent -= vOnAuthenticationFailedEvent;
        GPGManager.licenseCheckFailedEvent -= vOnLicenseCheckFailedEvent;
        GPGManager.unlockAchievementFailedEvent -= vOnUnlockAchievementFailedEvent;
        GPGManager.unlockAchievementSucceededEvent -= vOnUnlockAchievementSucceededEvent;
        GPGManager.incrementAchievementFailedEvent -= vOnIncrementAchievementFailedEvent;
        GPGManager.incrementAchievementSucceededEvent -= vOnIncrementAchievementSucceededEvent;
        GPGManager.submitScoreFailedEvent -= vOnSubmitScoreFailedEvent;
        GPGManager.submitScoreSucceededEvent -= vOnSubmitScoreSucceededEvent;
        #if UNITY_IOS
        #elif UNITY_ANDROID
        GameCircleManager.gameCircleNotReadyEvent -= vGameCircleNotReady;
        GameCircleManager.gameCircleReadyEvent -= vGameCircleReady;
        GameCircleManager.achievementFailedEvent -= vOnAchievementFailedEvent;
        GameCircleManager.achievementSucceededEvent -= vOnAchievementSucceededEvent;
        #endif

        Chartboost.didCacheInterstitialEvent -= vOnDidCacheInterstitialEvent;
        Chartboost.didFailToCacheInterstitialEvent -= vOnDidFailToCacheInterstitialEvent;
        Chartboost.didFinishInterstitialEvent -= vOnDidFinishInterstitialEvent;
        Chartboost.didCacheRewardedVideoEvent -= vOnDidCacheRewardedVideoEvent;
        Chartboost.didFailToLoadRewardedVideoEvent -= vOnDidFailToLoadRewardedVideoEvent;
        Chartboost.didFinishRewardedVideoEvent -= vOnDidFinishRewardedVideoEvent;
        Chartboost.didCompleteRewardedVideoEvent -= vOnDidCompleteRewardedVideoEvent;
    }

    private void vOnAuthenticationSucceededEvent( string p_strMsg )
    {
        Debug.Log( "vOnAuthenticationSucceededEvent: " + p_strMsg );
    }

    private void vOnAuthenticationFailedEvent( string p_strMsg )
    {
        FlurryCombo.vLogError( "Social Error", "vOnAuthenticationFailedEvent: " + p_strMsg, "CGlobals.cs" );

        Debug.LogWarning( "vOnAuthenticationFailedEvent: " + p_strMsg );
    }

    private void vOnLicenseCheckFailedEvent( )
    {
        FlurryCombo.vLogError( "Social Error", "vOnLicenseCheckFailedEvent", "CGlobals.cs" );

        Debug.LogWarning( "vOnLicenseCheckFailedEvent" );
    }

    private void vOnUnlockAchievementFailedEvent( string p_strID, string p_strMsg )
    {
        FlurryCombo.vLogError( "Social Error", "vOnUnlockAchievementFailedEvent. achievementId: " + p_strID + ", error: " + p_strMsg, "CGlobals.cs" );

        Debug.LogWarning( "vOnUnlockAchievementFailedEvent. achievementId: " + p_strID + ", error: " + p_strMsg );
    }

    private void vOnUnlockAchievementSucceededEvent( string p_strID, bool p_fNew )
    {
        Debug.Log( "vOnUnlockAchievementSucceededEvent. achievementId: " + p_strID + ", newlyUnlocked: " + p_fNew );
    }

    private void vOnIncrementAchievementFailedEvent( string p_strID, string p_strMsg )
    {
        FlurryCombo.vLogError( "Social Error", "vOnIncrementAchievementFailedEvent. achievementId: " + p_strID + ", error: " + p_strMsg, "CGlobals.cs" );

        Debug.LogWarning( "vOnIncrementAchievementFailedEvent. achievementId: " + p_strID + ", error: " + p_strMsg );
    }

    private void vOnIncrementAchievementSucceededEvent( string p_strID, bool p_fNew )
    {
        Debug.Log( "vOnIncrementAchievementSucceededEvent. achievementId: " + p_strID + ", newlyUnlocked: " + p_fNew );
    }

    private void vOnSubmitScoreFailedEvent( string p_strID, string p_strMsg )
    {
        FlurryCombo.vLogError( "Social Error", "vOnSubmitScoreFailedEvent. leaderboardId: " + p_strID + ", error: " + p_strMsg, "CGlobals.cs" );

        Debug.LogWarning( "vOnSubmitScoreFailedEvent. leaderboardId: " + p_strID + ", error: " + p_strMsg );
    }

    private void vOnSubmitScoreSucceededEvent( string p_strID, System.Collections.Generic.Dictionary<string, object> p_dictReport )
    {
        Debug.Log( "vOnSubmitScoreSucceededEvent" );

        Prime31.Utils.logObject( p_dictReport );
    }

    private void vOnDidCacheInterstitialEvent( string p_strLocation )
    {
        Debug.Log( "vOnDidCacheInterstitialEvent: " + p_strLocation );
    }

    private void vOnDidFailToCacheInterstitialEvent( string p_strLocation, string p_strMsg )
    {
        FlurryCombo.vLogError( "Ad Error", "vOnDidFailToCacheInterstitialEvent: " + p_strLocation + ", error: " + p_strMsg, "CGlobals.cs" );

        Debug.LogWarning( "vOnDidFailToCacheInterstitialEvent: " + p_strLocation + ", error: " + p_strMsg );
    }

    private void vOnDidFinishInterstitialEvent( string p_strLocation, string p_strMsg )
    {
        Debug.Log( "vOnDidFinishInterstitialEvent. Location: " + p_strLocation + ", reason: " + p_strMsg );
    }

    private void vOnDidCacheRewardedVideoEvent( string p_strLocation )
    {
        Debug.Log( "vOnDidCacheRewardedVideoEvent: " + p_strLocation );
    }

    private void vOnDidFailToLoadRewardedVideoEvent( string p_strLocation, string p_strMsg )
    {
        FlurryCombo.vLogError( "Ad Error", "vOnDidFailToLoadRewardedVideoEvent: " + p_strLocation + ", error: " + p_strMsg, "CGlobals.cs" );

        Debug.LogWarning( "vOnDidFailToLoadRewardedVideoEvent: " + p_strLocation + ", error: " + p_strMsg );
    }

    private void vOnDidFinishRewardedVideoEvent( string p_strLocation, string p_strMsg )
    {
        Debug.Log( "vOnDidFinishRewardedVideoEvent. Location: " + p_strLocation + ", reason: " + p_strMsg );
    }

    private void vOnDidCompleteRewardedVideoEvent( int p_nReward )
    {
        Debug.Log( "vOnDidCompleteRewardedVideoEvent. Reward: " + p_nReward );

        Profile.unCoins += Mathf.Abs( p_nReward );
    }

    private void vOnHandleNotification( string p_strMsg, System.Collections.Generic.Dictionary<string,object> p_dictData, bool p_fActive )
    {
        Debug.Log( "vOnHandleNotification( ) -> Message: " + p_strMsg + ", Active: " + p_fActive );

        NGUIDebug.Log( p_dictData );
    }

    private void vGameCircleNotReady( string p_strError )
    {
        Debug.Log( "Game circle not ready: " + p_strError );
    }

    private void vGameCircleReady( )
    {
        Debug.Log( "Game circle ready" );
    }

    private void vOnAchievementFailedEvent( string p_strID, string p_strMsg )
    {
        FlurryCombo.vLogError( "Social Error", "vOnAchievementFailedEvent. achievementId: " + p_strID + ", error: " + p_strMsg, "CGlobals.cs" );

        Debug.LogWarning( "vOnAchievementFailedEvent. achievementId: " + p_strID + ", error: " + p_strMsg );
    }

    private void vOnAchievementSucceededEvent( string p_strID )
    {
        Debug.Log( "vOnAchievementSucceededEvent. achievementId: " + p_strID );
    }
}

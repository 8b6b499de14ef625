/*
 * Each test starts the host at the main menu and drives it with commands. Results are read from
 * the UI, from CGlobals.Profile, or from lines the services print to the captured Output.
 * vToResults enters mission 1, launches and crashes to reach the results screen, where the social
 * buttons are.
 */
using UnityEngine;
using Xunit;

/// <summary>
/// Social posting, Play Games, recording, the options links, the back key and the music, on the
/// host's scenes with the sign-in stand-ins.
/// </summary>
public class ServicesTests : HostTest
{
    public ServicesTests( )
    {
        CHost.vStart( );
    }

    private static void vToResults( )
    {
        vEnter( 1 );
        vLaunch( );
        vCrash( );
    }

    [Fact]
    public void TweetFromTheResultsKeepsToTheLengthRuleAndUnlocksItsAchievementOnce( )
    {
        // Logged out first, so the popup opens on its settings pane and connecting is part of the
        // test.
        TwitterCombo.logout( );
        vToResults( );
        vRun( "click Twitter" );
        Assert.Equal( "Not Connected", strLabel( "SettingsHeaderLabel" ) );

        vRun( "click ButtonConnect" );
        Assert.True( CGlobals.Profile.fAchievementUnlocked( EAchievement.ConnectTwitter ) );
        CPopupTwitter t_Popup = tFind<CPopupTwitter>( );
        // An alpha of 1 means the post pane is showing after connecting.
        Assert.Equal( 1f, t_Popup.WidgetPost.alpha );
        Assert.Contains( "Taepodong 3", t_Popup.InputPost.value );
        Assert.EndsWith( " Can you fly further?", t_Popup.InputPost.value );

        // 141 characters is one over the 140 limit, so the counter shows it and the post button
        // turns off.
        vRun( "type InputPost " + new string( 'a', 141 ) );
        Assert.Equal( "141 of 140", t_Popup.PostLengthLabel.text );
        Assert.False( t_Popup.ButtonPost.isEnabled );
        // Typing replaces the text: "Up and away" is 11 characters, within the limit.
        vRun( "type InputPost Up and away" );
        Assert.Equal( "11 of 140", t_Popup.PostLengthLabel.text );
        Assert.True( t_Popup.ButtonPost.isEnabled );

        vRun( "click ButtonPost", "wait 0.5" );
        Assert.Contains( "tweets: Up and away", Output.ToString( ) );
        Assert.True( CGlobals.Profile.fAchievementUnlocked( EAchievement.PostTwitter ) );
        Assert.Null( tFind<CPopupTwitter>( ) );
        int t_nCoins = CGlobals.Profile.unCoins;

        // A second post is expected to pay no coins, because its achievement is already unlocked.
        vRun( "click Twitter", "click ButtonPost", "wait 0.5" );
        Assert.Equal( t_nCoins, CGlobals.Profile.unCoins );

        CPopupTwitter.vOpenSettings( );
        vRun( "wait 0.5" );
        Assert.Equal( "Connected", strLabel( "SettingsHeaderLabel" ) );
        // When already connected, the same button logs out.
        vRun( "click ButtonConnect" );
        Assert.False( TwitterCombo.isLoggedIn( ) );
        Assert.Equal( "Not Connected", strLabel( "SettingsHeaderLabel" ) );
    }

    [Fact]
    public void FacebookLogsInThenPostsWithFourCharactersOrMore( )
    {
        FacebookCombo.logout( );
        vToResults( );
        vRun( "click Facebook", "click ButtonConnect" );

        CPopupFacebook t_Popup = tFind<CPopupFacebook>( );
        Assert.True( CGlobals.Profile.fAchievementUnlocked( EAchievement.ConnectFacebook ) );
        Assert.Equal( 1f, t_Popup.WidgetPost.alpha );
        Assert.True( t_Popup.ProfileTexture.enabled );

        // "Hey" is three characters, one short of the four needed; "Hey!" is enough.
        vRun( "type InputPost Hey" );
        Assert.False( t_Popup.ButtonPost.isEnabled );
        vRun( "type InputPost Hey!", "click ButtonPost", "wait 0.5" );

        Assert.Contains( "posts: Hey!", Output.ToString( ) );
        Assert.True( CGlobals.Profile.fAchievementUnlocked( EAchievement.PostFacebook ) );
        Assert.Null( tFind<CPopupFacebook>( ) );
    }

    [Fact]
    public void NotSignedInPopupSignsInAndUnlockedAchievementsReachPlayGames( )
    {
        PlayGameServices.signOut( );
        vRun( "click AchievementsButton", "wait 0.5" );
        Assert.Equal( "NOT SIGNED IN", strLabel( "HeaderLabel" ) );

        // Button1 of the not-signed-in popup signs in.
        vRun( "click Button1", "wait 0.5" );
        Assert.True( PlayGameServices.isSignedIn( ) );

        CGlobals.Profile.vUnlockAchievement( EAchievement.Distance10 );
        CGlobals.Profile.vUnlockAchievement( EAchievement.Distance20 );
        vRun( "click AchievementsButton" );
        // When signed in, opening achievements is expected to print the key of an unlocked
        // achievement but not that of the locked Launch500.
        Assert.Contains( CAchievementDataManager.msr_aAchievementDatas[ (int)EAchievement.Distance10 ].strKey, Output.ToString( ) );
        Assert.DoesNotContain( CAchievementDataManager.msr_aAchievementDatas[ (int)EAchievement.Launch500 ].strKey, Output.ToString( ) );
    }

    [Fact]
    public void BackKeyOnTheMenuAsksBeforeQuitting( )
    {
        vRun( "key escape", "wait 0.5" );
        Assert.Equal( "EXIT?", strLabel( "HeaderLabel" ) );
        // Button2 dismisses the exit popup without quitting.
        vRun( "click Button2", "wait 0.5" );
        Assert.Null( tFind<CPopup>( ) );

        vRun( "key escape", "wait 0.5" );
        // Button1 confirms the exit; the command is expected to return false as the game quits.
        Assert.False( CHost.fCommand( "click Button1" ) );
        Assert.True( EngineHost.fQuit );
    }

    [Fact]
    public void SupportOpensAMailWithTheEscapedSubjectAndDeviceId( )
    {
        vRun( "click OptionsButton", "click SupportButton" );

        // The subject and body are percent-encoded: spaces become %20, the colon %3A, newlines %0A
        // and the angle brackets %3C and %3E.
        Assert.Contains( "[open url] mailto:help@gamestudio.example?subject=Help%20Tyrrany!&body=Device%20ID%3A%20"
                         + SystemInfo.deviceUniqueIdentifier + "%0A%0A%3Cinsert%20help%20request%20here%3E", Output.ToString( ) );
    }

    [Fact]
    public void RecordedRunIsSharedWithItsMetadataAfterTheCrash( )
    {
        vEnter( 1 );
        // The toggle is set before launch so that recording covers the whole run, and it is
        // clicked again at the end.
        vRun( "click RecordToggle" );
        vLaunch( );
        Assert.True( Everyplay.IsRecording( ) );

        vCrash( );

        Assert.False( Everyplay.IsRecording( ) );
        // Distance varies from run to run, so it is read from CInterimData; the other metadata
        // values are fixed for this run.
        Assert.Contains( "[everyplay] share the recording: Distance=" + CGlobals.InterimData.rDistance + ", Score=0, Coins=1, Multiplier=1", Output.ToString( ) );
        vRun( "click RecordToggle" );
    }

    [Fact]
    public void MusicFadesInOnALevelLoadAndIsLoweredOutsideGameplay( )
    {
        AudioSource t_Music = CMusicBox.Instance.GetComponent<AudioSource>( );
        vRun( "wait 1" );
        Assert.True( t_Music.isPlaying );
        // After one second the volume is 0.5 on the menu, 0.2 in pre-game and 1.0 in gameplay,
        // each compared to five decimals.
        Assert.Equal( 0.5, t_Music.volume, 5 );

        vEnter( 1 );
        vRun( "wait 1" );
        Assert.Equal( 0.2, t_Music.volume, 5 );

        vLaunch( );
        vRun( "wait 1" );
        Assert.Equal( 1.0, t_Music.volume, 5 );
    }
}

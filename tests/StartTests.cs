/*
 * Checks the start path through CHost. vStart is expected to end on the main menu with the splash
 * gone and the profile loaded from the save file. A quit is expected to save the profile so that
 * the next start reads it back.
 */
using UnityEngine;
using Xunit;

public class StartTests : HostTest
{
    [Fact]
    public void StartGoesFromTheSplashToTheMainMenuWithTheSavedProfile( )
    {
        CGlobals.Profile = new CProfileInfo( );
        CGlobals.Profile.unCoins = 77;
        CProfileSaver.vSaveProfileData( );
        CGlobals.Profile = new CProfileInfo( );

        CHost.vStart( );

        Assert.NotNull( tFind<CMainMenuScreen>( ) );
        Assert.Null( tFind<CSplashScreen>( ) );
        foreach( string t_strButton in new[] { "PlayButton", "ShopButton", "OptionsButton", "AchievementsButton", "LeaderboardsButton", "RateButton" } )
            Assert.NotNull( GameObject.Find( t_strButton ) );
        Assert.Equal( 77, CGlobals.Profile.unCoins );
    }

    [Fact]
    public void QuittingSavesTheProfileForTheNextStart( )
    {
        CHost.vStart( );
        CGlobals.Profile.unHighScore = 31;

        // The quit command is expected to report false while still saving the profile.
        Assert.False( CHost.fCommand( "quit" ) );
        CHost.vQuit( );
        CGlobals.Profile = new CProfileInfo( );
        CHost.vStart( );

        Assert.Equal( 31, CGlobals.Profile.unHighScore );
    }
}

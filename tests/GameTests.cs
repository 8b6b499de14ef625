/*
 * Drives the game through scripted input from the HostTest base class. vRun takes steps such as
 * clicking a named button, tapping, touching a named object or waiting a number of seconds, while
 * strLabel and tFind read back what is on screen. The constructor seeds CRandomizer with 7 before
 * starting the host, so each test begins from the same seed. Helpers such as vEnter, vLaunch,
 * vKeepFlying and vCrash bring a run to the stage a test needs. Assertions read
 * CGlobals.InterimData for the current run and CGlobals.Profile for coins, records, power-ups and
 * achievements.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Xunit;

/// <summary>
/// A run on the host's game scenes, from the main menu through launch, flight and crash to the
/// results, retry and back.
/// </summary>
public class GameTests : HostTest
{
    public GameTests( )
    {
        CRandomizer.vManualSeed( 7 );
        CHost.vStart( );
    }

    [Fact]
    public void ARunScoresCrashesShowsTheResultsAndBackKeepsThemInTheProfile( )
    {
        // Play, Button1, a tap and 0.1 seconds leave a Classic run counting down at ( 3 ). After
        // 3.9 more seconds the label reads ( GO! ), the state is Gameplay and an obstacle exists.
        vRun( "click PlayButton", "click Button1", "tap", "wait 0.1" );
        Assert.Equal( CGameplayScreen.EGameMode.Classic, CGlobals.InterimData.eGameMode );
        Assert.Equal( "( 3 )", strLabel( "CountdownLabel" ) );
        vRun( "wait 3.9" );
        Assert.Equal( "( GO! )", strLabel( "CountdownLabel" ) );
        Assert.Equal( CGameplayScreen.EState.Gameplay, CGameplayScreen.State );
        Assert.True( tFind<CObstacle>( ) );

        float t_rHeight = CGameplayScreen.Dictator.transform.localPosition.y;
        // A tap followed by 0.1 seconds must lift the missile above the height read just before.
        vRun( "tap", "wait 0.1" );
        Assert.True( CGameplayScreen.Dictator.transform.localPosition.y > t_rHeight );
        // Touching Score gives one point and 2 money for the run. After the crash the distance is
        // positive and the curse label has text.
        vRun( "touch Score" );
        Assert.Equal( 1, CGlobals.InterimData.unScore );
        Assert.Equal( 2f, CGlobals.InterimData.rMoneyEarned );
        vCrash( );
        float t_rDistance = CGlobals.InterimData.rDistance;
        Assert.True( t_rDistance > 0f );
        Assert.NotEqual( "", strLabel( "CurseLabel" ) );

        // Two seconds after the crash, the results show score 1 and 2 coins, and the
        // new-high-score widget is at full alpha.
        vRun( "wait 2" );
        Assert.Equal( "1", strLabel( "ResultsScoreLabel" ) );
        Assert.Equal( 1f, GameObject.Find( "ResultsNewHighScoreWidget" ).GetComponent<UIWidget>( ).alpha );
        Assert.Equal( "2", strLabel( "ResultsCoinsLabel" ) );

        // After Back and half a second, the menu is up and the profile holds 2 coins, high score
        // 1, this run's distance as the high distance, and progress 1 toward Launch10.
        vRun( "click Back", "wait 0.5" );
        Assert.NotNull( tFind<CMainMenuScreen>( ) );
        Assert.Equal( 2, CGlobals.Profile.unCoins );
        Assert.Equal( 1, CGlobals.Profile.unHighScore );
        Assert.Equal( t_rDistance, CGlobals.Profile.rHighDistance );
        Assert.Equal( 1f, CGlobals.Profile.rAchievementProgress( EAchievement.Launch10 ) );
    }

    [Fact]
    public void MissileLeftAloneFallsOutOfTheBandAndCrashes( )
    {
        // With no taps after the launch, five seconds are enough for the missile to drop below
        // MinY and for the run to reach PostGame.
        vEnter( 1 );
        vLaunch( );

        vRun( "wait 5" );

        Assert.Equal( CGameplayScreen.EState.PostGame, CGameplayScreen.State );
        Assert.True( CGameplayScreen.Dictator.transform.localPosition.y < CGameplayScreen.Dictator.MinY );
    }

    [Fact]
    public void PickupsAddPointsMultiplierOrAPowerUp( )
    {
        vEnter( 1 );
        vLaunch( );
        vKeepFlying( );
        CGameplayScreen.Instance.ObstacleManager.PickupMinDistance = 0f;
        CGameplayScreen.Instance.ObstacleManager.PickupProbability = 100f;

        HashSet<string> t_setSeen = new HashSet<string>( );
        // The loop waits half a second at a time, at most 400 times (200 seconds), until it has
        // seen all three kinds of pickup. Each pickup it touches must vanish and add its Points
        // and MultiplierBonus, and a power-up must raise that consumable's count by one.
        for( int i = 0; i < 400 && t_setSeen.Count < 3; i++ )
        {
            vRun( "wait 0.5" );
            CPickupZone t_Pickup = tFind<CPickupZone>( );
            if( t_Pickup == null )
                continue;
            int t_nScore = CGlobals.InterimData.unScore;
            float t_rMultiplier = CGlobals.InterimData.rMultiplier;
            int t_nCount = t_Pickup.Consumable == EConsumable.Nil ? 0 : CGlobals.Profile.unConsumableCount( t_Pickup.Consumable );

            vRun( "touch Pickup" );

            Assert.False( t_Pickup.gameObject.activeSelf );
            Assert.Equal( t_nScore + t_Pickup.Points, CGlobals.InterimData.unScore );
            Assert.Equal( t_rMultiplier + t_Pickup.MultiplierBonus, CGlobals.InterimData.rMultiplier );
            if( t_Pickup.Consumable != EConsumable.Nil )
                Assert.Equal( t_nCount + 1, CGlobals.Profile.unConsumableCount( t_Pickup.Consumable ) );
            // Kinds are told apart in this order: Points above 0 first, then a MultiplierBonus
            // above 0, and anything else counts as a power-up.
            t_setSeen.Add( t_Pickup.Points > 0 ? "points" : t_Pickup.MultiplierBonus > 0f ? "multiplier" : "power-up" );
        }
        Assert.Equal( 3, t_setSeen.Count );
        // The run's obstacle count is still 0 once the loop ends.
        Assert.Equal( 0, CGlobals.InterimData.unObstacles );
    }

    [Fact]
    public void BasketBallFromThePreGamePanelWidensTheGapsForItsDuration( )
    {
        vEnter( 1 );
        // ConsumableButton2 uses a BasketBall and leaves none. Four seconds later the run is in
        // Gameplay and an obstacle tweens to 500.
        vRun( "click ConsumableButton2", "wait 4" );
        vKeepFlying( );

        Assert.Equal( 0, CGlobals.Profile.unConsumableCount( EConsumable.BasketBall ) );
        Assert.Equal( CGameplayScreen.EState.Gameplay, CGameplayScreen.State );
        Assert.Equal( 500, tFind<CObstacle>( ).Tweener.to );

        // Twenty seconds on, the width multiplier is back at 1 and no power-up is active.
        vRun( "wait 20" );
        Assert.Equal( 1f, CGameplayScreen.rWidthMultiplier );
        Assert.Equal( EConsumable.Nil, CGameplayScreen.eConsumableActive );
    }

    [Fact]
    public void PowerUpIsBoughtWithCoinsWhenNoneIsLeftAndNotWhenTheCoinsFallShort( )
    {
        vEnter( 1 );
        // Both power-ups are lowered by one and coins are set to 20, so the uses below must be
        // paid for with coins.
        CGlobals.Profile.vIncrementConsumable( EConsumable.Cognac, -1 );
        CGlobals.Profile.vIncrementConsumable( EConsumable.DoubleRainbow, -1 );
        CGlobals.Profile.unCoins = 20;

        CGameplayScreen.Instance.vUseConsumable( EConsumable.Cognac );
        // 15 paid, and 10 back from the UseCognac achievement.
        Assert.Equal( 15, CGlobals.Profile.unCoins );
        Assert.Equal( 0, CGlobals.Profile.unConsumableCount( EConsumable.Cognac ) );
        Assert.Equal( EConsumable.Cognac, CGameplayScreen.eConsumableActive );
        Assert.Equal( 1, CGameplayScreen.nInvulnerability );

        // DoubleRainbow is not bought with the 15 coins left: coins stay at 15 and Cognac remains
        // the active power-up.
        CGameplayScreen.Instance.vUseConsumable( EConsumable.DoubleRainbow );
        Assert.Equal( 15, CGlobals.Profile.unCoins );
        Assert.Equal( EConsumable.Cognac, CGameplayScreen.eConsumableActive );

        // Half a second later, ConsumableButton3 is disabled, and its buy button opens the shop on
        // the IAP pane.
        vRun( "wait 0.5" );
        Assert.False( GameObject.Find( "ConsumableButton3" ).GetComponent<UIButton>( ).isEnabled );
        vRun( "click ConsumableBuyButton3" );
        Assert.True( CShop.fVisible );
        Assert.True( CShop.Instance.PaneToggles[ (int)CShop.EShopPane.IAP ].value );
    }

    [Fact]
    public void CognacAbsorbsOneHit( )
    {
        vEnter( 1 );
        // Cognac is used through ConsumableButton1, followed by four seconds of waiting. The first
        // obstacle hit only uses up the Cognac and the run goes on, while the second hit ends it.
        vRun( "click ConsumableButton1", "wait 4" );

        vRun( "touch Obstacle" );
        Assert.Equal( CGameplayScreen.EState.Gameplay, CGameplayScreen.State );
        Assert.Equal( EConsumable.Nil, CGameplayScreen.eConsumableActive );

        vRun( "touch Obstacle" );
        Assert.Equal( CGameplayScreen.EState.PostGame, CGameplayScreen.State );
    }

    [Fact]
    public void RetryShowsACachedInterstitialOnceThenResetsAtOnce( )
    {
        vEnter( 1 );
        for( int i = 0; i < 2; i++ )
        {
            vLaunch( );
            vCrash( );
            // Output is cleared before each retry, so the check sees only what that retry wrote:
            // the interstitial line appears on the first retry only.
            Output.GetStringBuilder( ).Clear( );

            vRun( "click ResultsRetryButton" );

            Assert.Equal( i == 0, Output.ToString( ).Contains( "[ad] interstitial shown" ) );
            // Each retry puts the game straight back in PreGame with distance 0, and half a second
            // later both curse widgets are at alpha 0.
            Assert.Equal( CGameplayScreen.EState.PreGame, CGameplayScreen.State );
            Assert.Equal( 0f, CGlobals.InterimData.rDistance );
            vRun( "wait 0.5" );
            Assert.Equal( 0f, GameObject.Find( "Curse" ).GetComponent<UIWidget>( ).alpha + GameObject.Find( "CurseLower" ).GetComponent<UIWidget>( ).alpha );
        }
        // Both launches count toward Launch10, so its progress is 2.
        Assert.Equal( 2f, CGlobals.Profile.rAchievementProgress( EAchievement.Launch10 ) );
        Assert.Equal( 2, CGlobals.Profile.unCoins );
    }

    [Fact]
    public void UnicornRunKeepsItsOwnRecords( )
    {
        CGlobals.Profile.unHighScore = 5;
        // With the standard high score preset to 5, entry 2 gives a unicorn missile. That run's
        // one point and distance go to the unicorn records, while the standard high score stays 5
        // and its distance stays 0.
        vEnter( 2 );
        Assert.Equal( EMissileType.Unicorn, CGameplayScreen.Dictator.Type );
        vLaunch( );
        vRun( "touch Score" );
        vCrash( );

        vRun( "click Back", "wait 0.5" );

        Assert.Equal( 1, CGlobals.Profile.unHighScoreUnicorn );
        Assert.True( CGlobals.Profile.rHighDistanceUnicorn > 0f );
        Assert.Equal( 5, CGlobals.Profile.unHighScore );
        Assert.Equal( 0f, CGlobals.Profile.rHighDistance );
        Assert.True( CGlobals.Profile.fAchievementUnlocked( EAchievement.UnicornRider ) );
    }

    [Fact]
    public void DailyPlayStreakGrowsOnTheNextDayAndResetsAfterAGap( )
    {
        DateTime t_dtToday = DateTime.Today;
        vEnter( 1 );
        foreach( int t_nDaysAgo in new[] { 0, 1, 3 } )
        {
            // Progress is set to 2 and the last play is put 0, 1 or 3 days back before a tap. Same
            // day keeps 2, yesterday grows it to 3, and a three-day gap resets it to 0, while the
            // last play becomes today every time.
            CGlobals.Profile.vIncrementAchievement( EAchievement.DailyPlayWeek, 2 );
            CGlobals.Profile.dtLastPlay = t_dtToday.AddDays( -t_nDaysAgo );

            vRun( "tap" );

            float t_rExpected = t_nDaysAgo == 0 ? 2f : ( t_nDaysAgo == 1 ? 3f : 0f );
            Assert.Equal( t_rExpected, CGlobals.Profile.rAchievementProgress( EAchievement.DailyPlayWeek ) );
            Assert.Equal( t_dtToday, CGlobals.Profile.dtLastPlay );
            // Resetting the screen and the achievement gives the next round the same starting
            // point.
            CGameplayScreen.Instance.vReset( );
            CGlobals.Profile.vResetAchievement( EAchievement.DailyPlayWeek );
        }
    }

    [Fact]
    public void ShopPromptOpensOnTheFirstRunShortOfTheRecordAndThenEvery21st( )
    {
        // With the high score at 10, each of the 22 runs crashes without scoring, short of the
        // record. The CPopupOne prompt must appear on run 1 and run 22 only, 21 runs apart.
        CGlobals.Profile.unHighScore = 10;
        vEnter( 1 );
        List<int> t_lstPrompts = new List<int>( );
        for( int t_nRun = 1; t_nRun <= 22; t_nRun++ )
        {
            vLaunch( );
            vCrash( );
            CPopupOne t_Prompt = tFind<CPopupOne>( );
            if( t_Prompt != null )
            {
                // While the prompt is up, the retry button is disabled. Button1 opens the shop,
                // and BackButton is clicked before the retry.
                t_lstPrompts.Add( t_nRun );
                Assert.False( GameObject.Find( "ResultsRetryButton" ).GetComponent<UIButton>( ).isEnabled );
                vRun( "click Button1", "wait 0.5" );
                Assert.True( CShop.fVisible );
                vRun( "click BackButton" );
            }
            vRun( "click ResultsRetryButton" );
        }
        Assert.Equal( new List<int> { 1, 22 }, t_lstPrompts );
    }
}

/*
 * Tests the saved profile without starting the game. Each instance resets the engine host, points
 * the persistent-data path at a new temp folder and installs a fresh CGlobals.Profile.
 * CProfileSaver writes the global profile to one file in that folder, reads it back, and can
 * report success through a callback. A failed or missing load leaves a fresh profile in place. The
 * other tests check CProfileInfo's rules on counts, defaults and achievement rewards in memory.
 */
using System;
using System.IO;
using UnityEngine;
using Xunit;

/// <summary>
/// The saved profile: the save file's round trip and the rules CProfileInfo states.
/// </summary>
public class ProfileTests
{
    public ProfileTests( )
    {
        EngineHost.vReset( );
        Environment.SetEnvironmentVariable( "UNITY_PERSISTENT_DATA_PATH", Path.Combine( Path.GetTempPath( ), "profile-tests-" + Guid.NewGuid( ).ToString( "N" ) ) );
        CGlobals.Profile = new CProfileInfo( );
    }

    /// <summary>
    /// Read from Application.persistentDataPath at each use, so it follows the folder set in the
    /// constructor.
    /// </summary>
    private static string strSaveFile { get { return Path.Combine( Application.persistentDataPath, "Lil-Dic.sav" ); } }

    [Fact]
    public void SavedProfileLoadsBackWithEveryValue( )
    {
        CProfileInfo t_Profile = CGlobals.Profile;
        t_Profile.unCoins = 1234;
        t_Profile.unHighScore = 56;
        t_Profile.rHighDistance = 78.5f;
        t_Profile.rHighDistanceUnicorn = 12.5f;
        t_Profile.eEquippedMissile = EMissileType.GolfClub;
        t_Profile.vUnlockMissile( EMissileType.GolfClub );
        // Cognac starts at 1, so adding 2 gives the 3 checked after loading.
        t_Profile.vIncrementConsumable( EConsumable.Cognac, 2 );
        t_Profile.vIncrementAchievement( EAchievement.Launch100, 7 );
        t_Profile.dtLastPlay = new DateTime( 2026, 3, 4 );
        bool t_fSaved = false;
        CProfileSaver.vSaveProfileData( p_fSaved => t_fSaved = p_fSaved );

        // Replaced before loading, so every value checked below must have come from the file.
        CGlobals.Profile = new CProfileInfo( );
        bool t_fLoaded = false;
        CProfileSaver.vLoadProfileData( p_fLoaded => t_fLoaded = p_fLoaded );

        t_Profile = CGlobals.Profile;
        Assert.True( t_fSaved && t_fLoaded );
        Assert.Equal( 1234, t_Profile.unCoins );
        Assert.Equal( 56, t_Profile.unHighScore );
        Assert.Equal( 78.5f, t_Profile.rHighDistance );
        Assert.Equal( 12.5f, t_Profile.rHighDistanceUnicorn );
        Assert.Equal( EMissileType.GolfClub, t_Profile.eEquippedMissile );
        Assert.True( t_Profile.fMissileUnlocked( EMissileType.GolfClub ) );
        // GiantRabbit was never touched, so it must still read as not owned after the round trip.
        Assert.False( t_Profile.fMissileHas( EMissileType.GiantRabbit ) );
        Assert.Equal( 3, t_Profile.unConsumableCount( EConsumable.Cognac ) );
        Assert.Equal( 7f, t_Profile.rAchievementProgress( EAchievement.Launch100 ) );
        Assert.Equal( new DateTime( 2026, 3, 4 ), t_Profile.dtLastPlay );
    }

    [Fact]
    public void MissingOrTruncatedFileGivesAFreshProfileAndDeleteRemovesTheFile( )
    {
        CGlobals.Profile.unCoins = 10;
        bool? t_fLoaded = null;
        CProfileSaver.vLoadProfileData( p_fLoaded => t_fLoaded = p_fLoaded );
        // With no save file, the load reports false and replaces the profile, wiping the 10 coins
        // set above.
        Assert.False( t_fLoaded );
        Assert.Equal( 0, CGlobals.Profile.unCoins );

        CGlobals.Profile.unCoins = 10;
        CProfileSaver.vSaveProfileData( );
        byte[] t_aSaved = File.ReadAllBytes( strSaveFile );
        // Keeps only the first half of the bytes (for example 40 bytes becomes 20), so the load
        // must treat a truncated file as unreadable.
        File.WriteAllBytes( strSaveFile, t_aSaved[ ..( t_aSaved.Length / 2 ) ] );
        t_fLoaded = null;
        CProfileSaver.vLoadProfileData( p_fLoaded => t_fLoaded = p_fLoaded );
        Assert.False( t_fLoaded );
        Assert.Equal( 0, CGlobals.Profile.unCoins );

        CGlobals.Profile.unCoins = 10;
        CProfileSaver.vSaveProfileData( );
        Assert.True( File.Exists( strSaveFile ) );
        CProfileSaver.vDeleteProfileData( );
        Assert.False( File.Exists( strSaveFile ) );
        // Deleting resets the in-memory profile as well as removing the file.
        Assert.Equal( 0, CGlobals.Profile.unCoins );
    }

    [Fact]
    public void StoredNegativesReadZeroAndDefaultsNeedNoSave( )
    {
        // Negative stored coins and consumable counts are expected to read back as zero.
        CProfileInfo t_Stored = new CProfileInfo( new JSONObject( "{\"coins\": -5, \"consumables\": {\"0\": -3}}", false ) );
        Assert.Equal( 0, t_Stored.unCoins );
        Assert.Equal( 0, t_Stored.unConsumableCount( EConsumable.Cognac ) );

        CProfileInfo t_Fresh = new CProfileInfo( );
        // The starting missile reads -1, and the increment below leaves it at -1; Taepodong8 goes
        // from 0 to 2.
        Assert.Equal( -1, t_Fresh.nMissileCount( EMissileType.Taepodong3 ) );
        Assert.Equal( 0, t_Fresh.nMissileCount( EMissileType.Taepodong8 ) );
        // A fresh profile writes an empty inventory object, so default values need no stored
        // entry.
        Assert.Equal( "{}", t_Fresh.ToJSON( ).Get( "inventory", (JSONObject)null ).ToString( ) );

        Assert.Equal( 1, t_Fresh.unConsumableCount( EConsumable.BasketBall ) );
        // Taking 5 from the default 1 stops at 0 instead of going negative.
        t_Fresh.vIncrementConsumable( EConsumable.BasketBall, -5 );
        Assert.Equal( 0, t_Fresh.unConsumableCount( EConsumable.BasketBall ) );

        t_Fresh.vIncrementMissiles( EMissileType.Taepodong3, 2 );
        t_Fresh.vIncrementMissiles( EMissileType.Taepodong8, 2 );
        Assert.Equal( -1, t_Fresh.nMissileCount( EMissileType.Taepodong3 ) );
        Assert.Equal( 2, t_Fresh.nMissileCount( EMissileType.Taepodong8 ) );
    }

    [Fact]
    public void AchievementRewardIsGrantedOnceOnTheCallThatCrossesItsMaximum( )
    {
        CProfileInfo t_Profile = CGlobals.Profile;

        // Launch10 is crossed between 8 and 12. The first call pays nothing. The second pays 15
        // coins and one BasketBall (1 to 2). The third pays nothing and leaves progress at 12.
        t_Profile.vIncrementAchievement( EAchievement.Launch10, 8 );
        Assert.Equal( 0, t_Profile.unCoins );
        t_Profile.vIncrementAchievement( EAchievement.Launch10, 4 );
        Assert.True( t_Profile.fAchievementUnlocked( EAchievement.Launch10 ) );
        Assert.Equal( 15, t_Profile.unCoins );
        Assert.Equal( 2, t_Profile.unConsumableCount( EConsumable.BasketBall ) );
        t_Profile.vIncrementAchievement( EAchievement.Launch10, 5 );
        Assert.Equal( 15, t_Profile.unCoins );
        Assert.Equal( 12f, t_Profile.rAchievementProgress( EAchievement.Launch10 ) );

        // Unlocking twice pays 5 coins only once (15 to 20) and sets progress to 1.
        t_Profile.vUnlockAchievement( EAchievement.Distance10 );
        t_Profile.vUnlockAchievement( EAchievement.Distance10 );
        Assert.Equal( 1f, t_Profile.rAchievementProgress( EAchievement.Distance10 ) );
        Assert.Equal( 20, t_Profile.unCoins );
    }

    [Fact]
    public void ResetClearsPartialProgressAndKeepsAnUnlockedAchievement( )
    {
        CProfileInfo t_Profile = CGlobals.Profile;
        t_Profile.vIncrementAchievement( EAchievement.DailyPlayWeek, 3 );
        t_Profile.vUnlockAchievement( EAchievement.DailyPlayMonth );

        // Reset zeroes the progress of an achievement that is still locked but leaves an unlocked
        // one unlocked.
        t_Profile.vResetAchievement( EAchievement.DailyPlayWeek );
        t_Profile.vResetAchievement( EAchievement.DailyPlayMonth );

        Assert.Equal( 0f, t_Profile.rAchievementProgress( EAchievement.DailyPlayWeek ) );
        Assert.True( t_Profile.fAchievementUnlocked( EAchievement.DailyPlayMonth ) );
    }
}

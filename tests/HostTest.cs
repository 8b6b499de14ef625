/*
 * Base class for tests that drive the game through CHost text commands. Each instance gets its own
 * persistent-data folder under the temp path and captures console output in Output. Dispose quits
 * the host and restores the console. The static helpers are steps of one run and must be called in
 * order: vEnter picks a mission and expects pre-game, vLaunch taps and expects gameplay, and
 * vCrash touches an obstacle and expects post-game.
 */
using System;
using System.IO;
using UnityEngine;
using Xunit;

/// <summary>
/// Runs the game as the host does, in a fresh data folder, with what it prints kept in Output.
/// </summary>
public abstract class HostTest : IDisposable
{
    /// <summary>
    /// Kept so Dispose can put back the writer that was active before the constructor redirected
    /// it.
    /// </summary>
    private readonly TextWriter m_Console = Console.Out;
    protected readonly StringWriter Output = new StringWriter( );

    protected HostTest( )
    {
        // A new GUID-named folder for each instance keeps one test's save file away from the
        // others.
        Environment.SetEnvironmentVariable( "UNITY_PERSISTENT_DATA_PATH", Path.Combine( Path.GetTempPath( ), "host-tests-" + Guid.NewGuid( ).ToString( "N" ) ) );
        Console.SetOut( Output );
        // A new launch of the game starts with no run data.
        CGlobals.InterimData = new CInterimData( );
    }

    public void Dispose( )
    {
        CHost.vQuit( );
        Console.SetOut( m_Console );
    }

    /// <summary>
    /// Stops at the first command CHost rejects and uses that command as the failure message.
    /// </summary>
    protected static void vRun( params string[] p_astrCommands )
    {
        foreach( string t_strCommand in p_astrCommands )
            Assert.True( CHost.fCommand( t_strCommand ), t_strCommand );
    }

    protected static T tFind<T>( ) where T : UnityEngine.Object
    {
        return UnityEngine.Object.FindObjectOfType<T>( );
    }

    protected static void vEnter( int p_nMission )
    {
        vRun( "click PlayButton", "click Button" + p_nMission, "wait 0.5" );
        Assert.Equal( CGameplayScreen.EState.PreGame, CGameplayScreen.State );
    }

    protected static void vLaunch( )
    {
        vRun( "tap", "wait 4" );
        Assert.Equal( CGameplayScreen.EState.Gameplay, CGameplayScreen.State );
    }

    protected static void vKeepFlying( )
    {
        CGameplayScreen.Dictator.MinY = float.MinValue;
        CGameplayScreen.Dictator.MaxY = float.MaxValue;
    }

    protected static void vCrash( )
    {
        vRun( "touch Obstacle", "wait 4" );
        Assert.Equal( CGameplayScreen.EState.PostGame, CGameplayScreen.State );
    }

    protected static string strLabel( string p_strName )
    {
        return GameObject.Find( p_strName ).GetComponent<UILabel>( ).text;
    }
}

// Stand-in for Prime31's Play Games plug-in (PlayGameServices, GPGManager) and its Amazon
// counterpart's events (GameCircleManager): a local player signs in; unlocked achievements and
// best scores are kept in memory and printed when shown.
using System;
using System.Collections.Generic;

public static class PlayGameServices
{
    private static bool ms_fSignedIn;
    private static readonly List<string> ms_lstAchievements = new List<string>( );
    private static readonly Dictionary<string, long> ms_dictBestScores = new Dictionary<string, long>( );

    public static void enableDebugLog( bool p_fEnabled )
    {
    }

    public static void init( string p_strClientID, bool p_fRequestAppState, bool p_fFetchMetadata, bool p_fPauseWhenShowing )
    {
    }

    /// <summary>
    /// Sign-in always succeeds at once with no dialog, so authenticationFailedEvent is never
    /// raised; the real plug-in can fail and reports failure through that event.
    /// </summary>
    public static void authenticate( )
    {
        ms_fSignedIn = true;
        GPGManager.vRaiseAuthenticationSucceeded( "Stand-in Player" );
    }

    public static void signOut( )
    {
        ms_fSignedIn = false;
    }

    public static bool isSignedIn( )
    {
        return ms_fSignedIn;
    }

    public static void unlockAchievement( string p_strID, bool immediate )
    {
        if( !ms_fSignedIn )
        {
            GPGManager.vRaiseUnlockAchievementFailed( p_strID, "not signed in" );
            return;
        }
        bool t_fNew = !ms_lstAchievements.Contains( p_strID );
        if( t_fNew )
            ms_lstAchievements.Add( p_strID );
        GPGManager.vRaiseUnlockAchievementSucceeded( p_strID, t_fNew );
    }

    public static void submitScore( string p_strBoard, long p_nScore )
    {
        if( !ms_fSignedIn )
        {
            GPGManager.vRaiseSubmitScoreFailed( p_strBoard, "not signed in" );
            return;
        }
        long t_nBest;
        if( !ms_dictBestScores.TryGetValue( p_strBoard, out t_nBest ) || p_nScore > t_nBest )
            ms_dictBestScores[ p_strBoard ] = t_nBest = p_nScore;
        GPGManager.vRaiseSubmitScoreSucceeded( p_strBoard, new Dictionary<string, object> { { "score", p_nScore }, { "best", t_nBest } } );
    }

    public static void showAchievements( )
    {
        Console.WriteLine( "[play games] achievements unlocked: " + ( ms_lstAchievements.Count == 0 ? "none" : string.Join( ", ", ms_lstAchievements ) ) );
    }

    public static void showLeaderboards( )
    {
        List<string> t_lstBoards = new List<string>( );
        foreach( KeyValuePair<string, long> t_Pair in ms_dictBestScores )
            t_lstBoards.Add( t_Pair.Key + " " + t_Pair.Value );
        Console.WriteLine( "[play games] best scores: " + ( t_lstBoards.Count == 0 ? "none" : string.Join( ", ", t_lstBoards ) ) );
    }
}

public static class GPGManager
{
    public static event Action<string> authenticationSucceededEvent;
    public static event Action<string> authenticationFailedEvent;
    public static event Action licenseCheckFailedEvent;
    public static event Action<string, string> unlockAchievementFailedEvent;
    public static event Action<string, bool> unlockAchievementSucceededEvent;
    /// <summary>
    /// Incrementing achievements is not imitated, so these two events, and licenseCheckFailedEvent,
    /// never fire in this stub.
    /// </summary>
    public static event Action<string, string> incrementAchievementFailedEvent;
    public static event Action<string, bool> incrementAchievementSucceededEvent;
    public static event Action<string, string> submitScoreFailedEvent;
    public static event Action<string, Dictionary<string, object>> submitScoreSucceededEvent;

    internal static void vRaiseAuthenticationSucceeded( string p_strPlayer ) { authenticationSucceededEvent?.Invoke( p_strPlayer ); }
    internal static void vRaiseUnlockAchievementFailed( string p_strID, string p_strError ) { unlockAchievementFailedEvent?.Invoke( p_strID, p_strError ); }
    internal static void vRaiseUnlockAchievementSucceeded( string p_strID, bool p_fNew ) { unlockAchievementSucceededEvent?.Invoke( p_strID, p_fNew ); }
    internal static void vRaiseSubmitScoreFailed( string p_strBoard, string p_strError ) { submitScoreFailedEvent?.Invoke( p_strBoard, p_strError ); }
    internal static void vRaiseSubmitScoreSucceeded( string p_strBoard, Dictionary<string, object> p_dictReport ) { submitScoreSucceededEvent?.Invoke( p_strBoard, p_dictReport ); }
}

/// <summary>
/// The Amazon service's events; it is not on this device, so they never fire.
/// </summary>
public static class GameCircleManager
{
    public static event Action<string> gameCircleNotReadyEvent;
    public static event Action gameCircleReadyEvent;
    public static event Action<string, string> achievementFailedEvent;
    public static event Action<string> achievementSucceededEvent;
}

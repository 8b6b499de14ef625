/*
 * Forwards each analytics call to the matching Flurry plug-in method with its arguments unchanged.
 * A session is opened through vStartSession and closed with vEndSession.
 */
using System.Collections.Generic;

/// <summary>
/// The game's analytics calls, handed on to the Flurry plug-in.
/// </summary>
public abstract class FlurryCombo
{
    public static void vStartSession( string p_strApiKey, bool p_fCrashReporting, bool p_fLogging )
    {
        Flurry.startSession( p_strApiKey, p_fCrashReporting, p_fLogging );
    }

    public static void vEndSession( )
    {
        Flurry.endSession( );
    }

    /// <summary>
    /// This overload passes null as the parameter dictionary, the same as calling the other
    /// overload with null.
    /// </summary>
    public static void vLogEvent( string p_strEvent )
    {
        Flurry.logEvent( p_strEvent, null );
    }

    public static void vLogEvent( string p_strEvent, Dictionary<string, string> p_dictParameters )
    {
        Flurry.logEvent( p_strEvent, p_dictParameters );
    }

    public static void vLogError( string p_strErrorID, string p_strMessage, string p_strSource )
    {
        Flurry.logError( p_strErrorID, p_strMessage, p_strSource );
    }
}

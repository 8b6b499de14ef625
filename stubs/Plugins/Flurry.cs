// Stand-in for the Flurry analytics plug-in: each call is printed as one log line.
using System.Collections.Generic;
using System.Linq;

public static class Flurry
{
    /// <summary>
    /// The key and flags are ignored, and no session reaches Flurry's servers, unlike in the real
    /// plug-in.
    /// </summary>
    public static void startSession( string p_strApiKey, bool p_fCrashReporting, bool p_fLogging )
    {
        UnityEngine.Debug.Log( "[analytics] session started" );
    }

    public static void endSession( )
    {
        UnityEngine.Debug.Log( "[analytics] session ended" );
    }

    public static void logEvent( string p_strEvent, Dictionary<string, string> p_dictParameters )
    {
        string t_strParameters = p_dictParameters == null ? string.Empty : " " + string.Join( ", ", p_dictParameters.Select( p => p.Key + "=" + p.Value ) );
        UnityEngine.Debug.Log( "[analytics] " + p_strEvent + t_strParameters );
    }

    public static void logError( string p_strErrorID, string p_strMessage, string p_strSource )
    {
        UnityEngine.Debug.Log( "[analytics] error " + p_strErrorID + ": " + p_strMessage + " (" + p_strSource + ")" );
    }
}

// Stand-in for the Everyplay recording plug-in: recording is supported and its state and metadata
// are kept; the sharing modal and the community page are printed.
using System;
using System.Collections.Generic;
using System.Linq;

public static class Everyplay
{
    private static bool ms_fRecording;
    private static Dictionary<string, object> ms_dictMetadata = new Dictionary<string, object>( );

    public static bool IsSupported( )
    {
        return true;
    }

    public static bool IsRecordingSupported( )
    {
        return true;
    }

    public static void StartRecording( )
    {
        ms_fRecording = true;
    }

    public static bool IsRecording( )
    {
        return ms_fRecording;
    }

    public static void StopRecording( )
    {
        ms_fRecording = false;
    }

    public static void SetMetadata( Dictionary<string, object> p_dictMetadata )
    {
        ms_dictMetadata = new Dictionary<string, object>( p_dictMetadata );
    }

    public static void ShowSharingModal( )
    {
        Console.WriteLine( "[everyplay] share the recording: " + string.Join( ", ", ms_dictMetadata.Select( p => p.Key + "=" + p.Value ) ) );
    }

    public static void Show( )
    {
        Console.WriteLine( "[everyplay] community page" );
    }
}

// Stand-in for the GameThrive push notice plug-in: it keeps the notification handler; no notice
// arrives on this machine.
using System.Collections.Generic;

public static class GameThrive
{
    public delegate void NotificationReceived( string p_strMessage, Dictionary<string, object> p_dictData, bool p_fActive );

    private static NotificationReceived ms_cbReceived;

    public static void Init( string p_strAppID, string p_strGoogleProjectNumber, NotificationReceived p_cbReceived, bool p_fAutoRegister )
    {
        ms_cbReceived = p_cbReceived;
    }
}

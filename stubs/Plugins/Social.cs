// Stand-in for the sign-in services: Prime31's Twitter (TwitterCombo, TwitterManager) and
// Facebook (FacebookCombo, Facebook, FacebookManager, FacebookMeResult,
// FacebookSessionDefaultAudience) plug-ins. A local stand-in account logs in at once, and posts
// are printed instead of sent; a Facebook post needs the publish_actions permission.
using System;
using System.Collections.Generic;
using UnityEngine;

public static class TwitterCombo
{
    private static string ms_strUser;

    public static void init( string p_strConsumerKey, string p_strConsumerSecret )
    {
    }

    public static bool isLoggedIn( )
    {
        return ms_strUser != null;
    }

    public static string loggedInUsername( )
    {
        return ms_strUser;
    }

    /// <summary>
    /// Logs in at once with no dialog, so loginFailedEvent never fires; the real plug-in shows
    /// Twitter's login, which may fail.
    /// </summary>
    public static void showLoginDialog( )
    {
        ms_strUser = "standin_player";
        Console.WriteLine( "[twitter] logged in as @" + ms_strUser );
        TwitterManager.vRaiseLoginSucceeded( ms_strUser );
    }

    public static void logout( )
    {
        ms_strUser = null;
    }

    public static void postStatusUpdate( string p_strStatus )
    {
        Console.WriteLine( "[twitter] @" + ms_strUser + " tweets: " + p_strStatus );
    }
}

public static class TwitterManager
{
    public static event Action<string> loginSucceededEvent;
    public static event Action<string> loginFailedEvent;

    internal static void vRaiseLoginSucceeded( string p_strUser ) { loginSucceededEvent?.Invoke( p_strUser ); }
}

public enum FacebookSessionDefaultAudience
{
    Friends
}

public class FacebookMeResult
{
    public string id;
    public string name;
}

public static class FacebookCombo
{
    internal static bool ms_fSession;
    private static readonly List<object> ms_lstPermissions = new List<object>( );

    public static void init( )
    {
    }

    public static void login( )
    {
        ms_fSession = true;
        ms_lstPermissions.Clear( );
        ms_lstPermissions.Add( "public_profile" );
        Console.WriteLine( "[facebook] logged in as " + Facebook.msr_strUserName );
        FacebookManager.vRaisePreLoginSucceeded( );
    }

    public static void logout( )
    {
        ms_fSession = false;
        ms_lstPermissions.Clear( );
    }

    public static bool isSessionValid( )
    {
        return ms_fSession;
    }

    public static List<object> getSessionPermissions( )
    {
        return new List<object>( ms_lstPermissions );
    }

    /// <summary>
    /// Every permission asked for is granted at once and the audience is ignored; the real call
    /// asks the player, who may refuse.
    /// </summary>
    public static void reauthorizeWithPublishPermissions( string[] p_aPermissions, FacebookSessionDefaultAudience p_eAudience )
    {
        foreach( string t_strPermission in p_aPermissions )
        {
            if( !ms_lstPermissions.Contains( t_strPermission ) )
                ms_lstPermissions.Add( t_strPermission );
        }
    }
}

public class Facebook
{
    internal static readonly string msr_strUserName = "Stand-in Player";
    private static readonly string msr_strUserID = "100000000000001";

    public static Facebook instance { get; } = new Facebook( );

    public void getMe( Action<string, FacebookMeResult> p_cbCompletion )
    {
        if( !FacebookCombo.ms_fSession )
        {
            p_cbCompletion( "no session", null );
            return;
        }
        p_cbCompletion( null, new FacebookMeResult { id = msr_strUserID, name = msr_strUserName } );
    }

    /// <summary>
    /// The user ID is ignored, and a blank 50 by 50 texture is handed back instead of a downloaded
    /// profile picture.
    /// </summary>
    public void fetchProfileImageForUserId( string p_strUserID, Action<Texture2D> p_cbCompletion )
    {
        p_cbCompletion( new Texture2D( 50, 50 ) );
    }

    public void postMessage( string p_strMessage, Action<string, object> p_cbCompletion )
    {
        if( !FacebookCombo.ms_fSession || !FacebookCombo.getSessionPermissions( ).Contains( "publish_actions" ) )
        {
            p_cbCompletion( "publish_actions not granted", null );
            return;
        }
        Console.WriteLine( "[facebook] " + msr_strUserName + " posts: " + p_strMessage );
        p_cbCompletion( null, msr_strUserID + "_1" );
    }
}

public static class FacebookManager
{
    public static event Action preLoginSucceededEvent;
    public static event Action<Prime31.P31Error> loginFailedEvent;

    internal static void vRaisePreLoginSucceeded( ) { preLoginSucceededEvent?.Invoke( ); }
}

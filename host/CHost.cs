/*
 * Runs the game from lines read on the console. Main calls vStart, which resets EngineHost,
 * registers the menu and game scenes, loads the splash and sends focus; after that, fCommand
 * handles each line until quit, the end of input or EngineHost.fQuit, and vQuit sends the focus
 * loss. Time moves only through vWait, which steps whole frames of FRAME seconds, and each input
 * command queues its action through EngineHost.vInput before running one frame. Commands find
 * their targets by scanning EngineHost.lstObjects by name or tag. Click and show share fVisible
 * and the same scan order, so the numbers show prints are the ones click takes.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using UnityEngine;

/// <summary>
/// The engine's part of the game: builds the scenes, runs the frame loop and turns the commands
/// typed on standard input into taps, clicks and keys.
/// </summary>
public static class CHost
{
    /// <summary>
    /// Waits are counted in frames of this length, so one second is 30 frames.
    /// </summary>
    public const float FRAME = 1f / 30f;

    /// <summary>
    /// This text is printed for unknown commands and must be kept in step with the cases in
    /// fCommand.
    /// </summary>
    private const string COMMANDS = "click NAME [N], tap, type NAME TEXT, key escape, touch Score|Pickup|Obstacle, wait SECONDS, show, focus on|off, quit";

    public static void Main( string[] p_aArgs )
    {
        vStart( );
        string t_strLine;
        // The loop ends when input runs out (ReadLine returns null), when the game sets fQuit, or
        // when fCommand returns false.
        while( !EngineHost.fQuit && ( t_strLine = Console.ReadLine( ) ) != null )
        {
            // Echoing input that comes from a file or pipe puts each command beside its output in
            // the transcript.
            if( Console.IsInputRedirected )
                Console.WriteLine( "> " + t_strLine );
            // An exception ends only its own command: it is printed and the next line is read.
            try
            {
                if( !fCommand( t_strLine ) )
                    break;
            }
            catch( Exception t_Exception )
            {
                Console.WriteLine( "Exception: " + t_Exception );
            }
        }
        // This is reached however the loop ends, so the game loses focus both after quit and at
        // the end of input.
        vQuit( );
    }

    /// <summary>
    /// Loads the first scene, gives the game the focus as a phone does at start, and runs the
    /// frames that take it on to the main menu.
    /// </summary>
    public static void vStart( )
    {
        // The stand-in device is an English phone set to the United States, which prices show.
        CultureInfo.CurrentCulture = new CultureInfo( "en-US" );
        // The culture is set before any scene is built, so names made from floats, such as
        // "Slider0.5", use a period.
        EngineHost.vReset( );
        CMenuScenes.vRegister( );
        CGameScenes.vRegister( );
        // "scn_Splash" is registered by CMenuScenes.vRegister, so both registrations must come
        // before this load.
        EngineHost.vLoadLevel( "scn_Splash" );
        EngineHost.vSendToAll( "OnApplicationFocus", true );
        // Two frames at 1/30 second each.
        vWait( 2 * FRAME );
    }

    /// <summary>
    /// Takes the focus away, which saves the profile, and ends the game.
    /// </summary>
    public static void vQuit( )
    {
        // The focus loss is sent before the reset, while the objects that receive it still exist.
        EngineHost.vSendToAll( "OnApplicationFocus", false );
        EngineHost.vReset( );
    }

    public static void vWait( float p_rSeconds )
    {
        // Rounds to the nearest whole frame and runs at least one: 0.1 s gives 3 frames, and 0.01
        // s rounds to 0 and so runs 1.
        int t_nFrames = Math.Max( 1, (int)Math.Round( p_rSeconds / FRAME ) );
        // Stops early when a frame sets fQuit.
        for( int i = 0; i < t_nFrames && !EngineHost.fQuit; i++ )
            EngineHost.vRunFrame( FRAME );
    }

    /// <summary>
    /// Runs one command; false when the game should end.
    /// </summary>
    public static bool fCommand( string p_strLine )
    {
        // Splits only once, into the command word and the rest, and the rest is trimmed again so
        // spacing after the word does not reach the handlers.
        string[] t_astrWords = p_strLine.Trim( ).Split( ' ', 2, StringSplitOptions.RemoveEmptyEntries );
        string t_strRest = t_astrWords.Length > 1 ? t_astrWords[ 1 ].Trim( ) : string.Empty;
        switch( t_astrWords.Length > 0 ? t_astrWords[ 0 ] : string.Empty )
        {
            // An empty line does nothing and runs no frame.
            case "":
                break;
            case "click":
                vClick( t_strRest );
                break;
            case "tap":
                vTap( );
                break;
            case "type":
                // Splits once, so the text keeps its inner spaces: "type InputPost hello world"
                // sets "hello world", and a missing text sets an empty string.
                string[] t_astrInput = t_strRest.Split( ' ', 2 );
                vType( t_astrInput[ 0 ], t_astrInput.Length > 1 ? t_astrInput[ 1 ] : string.Empty );
                break;
            case "key":
                if( t_strRest != "escape" )
                {
                    Console.WriteLine( "Unknown key '" + t_strRest + "'; the back key is 'escape'" );
                    break;
                }
                EngineHost.vPressKey( KeyCode.Escape );
                vWait( FRAME );
                break;
            case "touch":
                vTouch( t_strRest );
                break;
            case "wait":
                float t_rSeconds;
                // The invariant culture accepts "0.5" in any culture, and zero or a negative
                // number gets the usage message.
                if( float.TryParse( t_strRest, NumberStyles.Float, CultureInfo.InvariantCulture, out t_rSeconds ) && t_rSeconds > 0f )
                    vWait( t_rSeconds );
                else
                    Console.WriteLine( "wait takes a number of seconds" );
                break;
            case "show":
                vShow( );
                break;
            case "focus":
                if( t_strRest == "on" || t_strRest == "off" )
                    EngineHost.vSendToAll( "OnApplicationFocus", t_strRest == "on" );
                else
                    Console.WriteLine( "focus takes on or off" );
                break;
            case "quit":
                // Returning false makes Main leave its loop and call vQuit.
                return false;
            default:
                // The word list cannot be empty here, because an empty line matched the "" case.
                Console.WriteLine( "Unknown command '" + t_astrWords[ 0 ] + "'. Commands: " + COMMANDS );
                break;
        }
        // Any other command still ends the session if its frames made the game quit.
        return !EngineHost.fQuit;
    }

    //////////////
    // Commands //
    //////////////

    /// <summary>
    /// Presses the active button or toggle of that name, preferring visible ones; with several,
    /// the Nth in the order show lists them, else the last, which is drawn on top.
    /// </summary>
    private static void vClick( string p_strArgs )
    {
        string[] t_astrArgs = p_strArgs.Split( ' ', StringSplitOptions.RemoveEmptyEntries );
        string t_strName = t_astrArgs.Length > 0 ? t_astrArgs[ 0 ] : string.Empty;
        List<GameObject> t_lstFound = new List<GameObject>( );
        List<GameObject> t_lstVisible = new List<GameObject>( );
        foreach( GameObject t_Object in EngineHost.lstObjects )
        {
            // A match needs the exact name, activeInHierarchy, and a UIButton or UIToggle.
            if( t_Object.name != t_strName || !t_Object.activeInHierarchy || ( t_Object.GetComponent<UIButton>( ) == null && t_Object.GetComponent<UIToggle>( ) == null ) )
                continue;
            t_lstFound.Add( t_Object );
            if( fVisible( t_Object ) )
                t_lstVisible.Add( t_Object );
        }
        // Visible matches win, and when none is visible every active match counts.
        List<GameObject> t_lstChoice = t_lstVisible.Count > 0 ? t_lstVisible : t_lstFound;

        // With no number the last match is taken; a number that does not parse or falls outside 1
        // to Count becomes 0, which prints the message. With three matches, "2" picks the second
        // and "5" prints the message.
        int t_nIndex = t_lstChoice.Count;
        if( t_astrArgs.Length > 1 && ( !int.TryParse( t_astrArgs[ 1 ], out t_nIndex ) || t_nIndex < 1 || t_nIndex > t_lstChoice.Count ) )
            t_nIndex = 0;
        if( t_lstChoice.Count == 0 || t_nIndex == 0 )
        {
            Console.WriteLine( "No active button or toggle '" + p_strArgs + "'" );
            return;
        }

        GameObject t_Target = t_lstChoice[ t_nIndex - 1 ];
        UIButton t_Button = t_Target.GetComponent<UIButton>( );
        // This is only a note: the click is still sent.
        if( t_Button != null && !t_Button.isEnabled )
            Console.WriteLine( t_strName + " is disabled" );
        EngineHost.vInput( ( ) => t_Target.SendMessage( "OnClick" ) );
        vWait( FRAME );
    }

    private static void vTap( )
    {
        GameObject t_Collider = GameObject.FindWithTag( "InputCollider" );
        if( t_Collider == null )
        {
            Console.WriteLine( "There is nothing to tap here" );
            return;
        }
        // Only the press is sent, with no release.
        EngineHost.vInput( ( ) => t_Collider.SendMessage( "OnPress", true ) );
        vWait( FRAME );
    }

    private static void vType( string p_strName, string p_strText )
    {
        // The first active match in lstObjects order wins, and visibility is not checked.
        foreach( GameObject t_Object in EngineHost.lstObjects )
        {
            UIInput t_Input = t_Object.GetComponent<UIInput>( );
            if( t_Object.name == p_strName && t_Object.activeInHierarchy && t_Input != null )
            {
                EngineHost.vInput( ( ) => t_Input.value = p_strText );
                vWait( FRAME );
                return;
            }
        }
        Console.WriteLine( "No active input '" + p_strName + "'" );
    }

    /// <summary>
    /// Reports a contact of the flying missile with the nearest enabled collider of the tag.
    /// </summary>
    private static void vTouch( string p_strTag )
    {
        CLilDic t_Missile = dicFlying( );
        if( t_Missile == null )
        {
            Console.WriteLine( "No missile is flying" );
            return;
        }

        Collider2D t_Nearest = null;
        float t_rNearest = float.MaxValue;
        foreach( GameObject t_Object in EngineHost.lstObjects )
        {
            Collider2D t_Collider = t_Object.GetComponent<Collider2D>( );
            if( t_Object.tag != p_strTag || !t_Object.activeInHierarchy || t_Collider == null || !t_Collider.enabled )
                continue;
            float t_rDistance = ( t_Object.transform.position - t_Missile.transform.position ).magnitude;
            // The comparison is strict, so of two colliders at equal distance the first one
            // scanned is kept.
            if( t_rDistance < t_rNearest )
            {
                t_rNearest = t_rDistance;
                t_Nearest = t_Collider;
            }
        }
        if( t_Nearest == null )
        {
            Console.WriteLine( "No enabled collider tagged '" + p_strTag + "'" );
            return;
        }
        EngineHost.vContact( t_Missile._rigidbody, t_Nearest );
        vWait( FRAME );
    }

    /// <summary>
    /// Prints every visible label, input, button and toggle; a name shown more than once is
    /// numbered, as click takes it. While a missile flies, its height and band, and each pickup in
    /// play.
    /// </summary>
    private static void vShow( )
    {
        Dictionary<string, int> t_dictCounts = new Dictionary<string, int>( );
        Dictionary<string, int> t_dictSeen = new Dictionary<string, int>( );
        List<GameObject> t_lstVisible = new List<GameObject>( );
        foreach( GameObject t_Object in EngineHost.lstObjects )
        {
            if( !fVisible( t_Object ) )
                continue;
            t_lstVisible.Add( t_Object );
            // The first pass counts buttons and toggles by name, so the second pass numbers a name
            // only when it appears more than once.
            if( t_Object.GetComponent<UIButton>( ) != null || t_Object.GetComponent<UIToggle>( ) != null )
                t_dictCounts[ t_Object.name ] = t_dictCounts.GetValueOrDefault( t_Object.name ) + 1;
        }

        foreach( GameObject t_Object in t_lstVisible )
        {
            UILabel t_Label = t_Object.GetComponent<UILabel>( );
            UIInput t_Input = t_Object.GetComponent<UIInput>( );
            UIButton t_Button = t_Object.GetComponent<UIButton>( );
            UIToggle t_Toggle = t_Object.GetComponent<UIToggle>( );
            string t_strName = t_Object.name;
            if( t_dictCounts.GetValueOrDefault( t_strName ) > 1 )
            {
                t_dictSeen[ t_strName ] = t_dictSeen.GetValueOrDefault( t_strName ) + 1;
                // Two visible "BackButton" buttons print as "BackButton 1" and "BackButton 2", in
                // the same order click's visible list uses.
                t_strName += " " + t_dictSeen[ t_strName ];
            }

            // Labels and inputs print their plain name, and empty or disabled labels are skipped.
            if( t_Label != null && t_Label.enabled && t_Label.text.Length > 0 )
                Console.WriteLine( "label " + t_Object.name + ": " + t_Label.text );
            if( t_Input != null )
                Console.WriteLine( "input " + t_Object.name + ": " + t_Input.value );
            if( t_Button != null )
                Console.WriteLine( "button " + t_strName + ( t_Button.isEnabled ? "" : " (disabled)" ) );
            if( t_Toggle != null )
                Console.WriteLine( "toggle " + t_strName + ( t_Toggle.value ? " (on)" : " (off)" ) );
        }

        CLilDic t_Missile = dicFlying( );
        if( t_Missile == null )
            return;
        Vector3 t_v3Missile = t_Missile.transform.localPosition;
        // The local position is relative to the scaled root, so x and height are in pixels and are
        // rounded to whole pixels.
        Console.WriteLine( "missile: x " + Mathf.RoundToInt( t_v3Missile.x ) + ", height " + Mathf.RoundToInt( t_v3Missile.y ) + ", band " + t_Missile.MinY + " to " + t_Missile.MaxY );
        // FindObjectsOfType returns only active objects, so pickups that are inactive are not
        // printed.
        foreach( CPickupZone t_Pickup in UnityEngine.Object.FindObjectsOfType<CPickupZone>( ) )
        {
            Vector3 t_v3Pickup = t_Pickup.transform.localPosition;
            Console.WriteLine( "pickup " + t_Pickup.name + ": x " + Mathf.RoundToInt( t_v3Pickup.x ) + ", height " + Mathf.RoundToInt( t_v3Pickup.y ) );
        }
    }

    /// <summary>
    /// The missile in play while its body moves, else null.
    /// </summary>
    private static CLilDic dicFlying( )
    {
        CLilDic t_Missile = UnityEngine.Object.FindObjectOfType<CLilDic>( );
        // A kinematic body counts as not flying, and FindObjectOfType returns only an active
        // dictator.
        return t_Missile != null && !t_Missile._rigidbody.isKinematic ? t_Missile : null;
    }

    /// <summary>
    /// Active, with every widget and panel on its way up showing some alpha.
    /// </summary>
    private static bool fVisible( GameObject p_Object )
    {
        if( !p_Object.activeInHierarchy )
            return false;
        for( Transform t_Transform = p_Object.transform; t_Transform != null; t_Transform = t_Transform.parent )
        {
            // UIRect is the base of both UIWidget and UIPanel, so the shop's UIPanel at alpha 0
            // hides every button inside it.
            UIRect t_Rect = t_Transform.GetComponent<UIRect>( );
            if( t_Rect != null && t_Rect.alpha <= 0f )
                return false;
        }
        return true;
    }
}

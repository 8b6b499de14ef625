// Stand-in for the UniRate rating prompt: the player goes to rate at once, and this version is
// marked rated in PlayerPrefs.
using System;
using UnityEngine;

public class UniRate : MonoBehaviour
{
    public delegate void OnUserAttemptToRateDelegate( );

    private const string RATED_KEY = "UniRateRatedThisVersion";
    private static UniRate ms_Instance;

    public event OnUserAttemptToRateDelegate OnUserAttemptToRate;

    /// <summary>
    /// The one prompt object, made and kept across scenes on first use.
    /// </summary>
    public static UniRate Instance
    {
        get
        {
            if( !ms_Instance )
            {
                ms_Instance = new GameObject( "UniRate" ).AddComponent<UniRate>( );
                DontDestroyOnLoad( ms_Instance );
            }
            return ms_Instance;
        }
    }

    public bool ratedThisVersion
    {
        get { return PlayerPrefs.GetInt( RATED_KEY, 0 ) == 1; }
    }

    public void ShowPrompt( )
    {
        Console.WriteLine( "[rate] the player goes to rate this game" );
        PlayerPrefs.SetInt( RATED_KEY, 1 );
        OnUserAttemptToRate?.Invoke( );
    }
}

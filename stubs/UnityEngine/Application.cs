// Stand-in for Unity's Application, SystemInfo, PlayerPrefs, Debug, Resources, WWW, Time and Input:
// this machine plays an English Android device whose data folder is a per-user folder.
using System;
using System.Collections.Generic;
using System.IO;
using System.Security.Cryptography;
using System.Text;
using System.Text.RegularExpressions;

namespace UnityEngine
{
    public enum RuntimePlatform
    {
        IPhonePlayer,
        Android
    }

    public enum SystemLanguage
    {
        English,
        French
    }

    public enum DeviceType
    {
        Handheld
    }

    public enum KeyCode
    {
        Escape
    }

    public static class Application
    {
        /// <summary>
        /// The folder named by the environment variable UNITY_PERSISTENT_DATA_PATH, else a folder
        /// under this user's local application data.
        /// </summary>
        public static string persistentDataPath
        {
            get
            {
                string t_strPath = Environment.GetEnvironmentVariable( "UNITY_PERSISTENT_DATA_PATH" );
                if( string.IsNullOrEmpty( t_strPath ) )
                    t_strPath = Path.Combine( Environment.GetFolderPath( Environment.SpecialFolder.LocalApplicationData, Environment.SpecialFolderOption.Create ), "unity-standin-game" );
                Directory.CreateDirectory( t_strPath );
                return t_strPath;
            }
        }

        /// <summary>
        /// Always Android in this stub, whereas Unity reports the platform the player really runs
        /// on.
        /// </summary>
        public static RuntimePlatform platform { get { return RuntimePlatform.Android; } }

        /// <summary>
        /// Always English here, whereas Unity reports the device's language setting.
        /// </summary>
        public static SystemLanguage systemLanguage { get { return SystemLanguage.English; } }

        public static void OpenURL( string p_strURL )
        {
            // Only printed here; Unity hands the address to the device to open.
            Console.WriteLine( "[open url] " + p_strURL );
        }

        public static void Quit( )
        {
            EngineHost.fQuit = true;
        }

        public static void LoadLevel( string p_strScene )
        {
            EngineHost.vRequestLevel( p_strScene );
        }
    }

    public static class SystemInfo
    {
        public static string deviceUniqueIdentifier
        {
            get
            {
                // Unity gives an identifier taken from the device itself; this stub derives it
                // from the machine name, as the first 16 bytes of its SHA-256 hash in 32 lowercase
                // hex digits.
                byte[] t_aHash = SHA256.HashData( Encoding.UTF8.GetBytes( Environment.MachineName ) );
                return Convert.ToHexString( t_aHash, 0, 16 ).ToLowerInvariant( );
            }
        }

        public static string deviceModel { get { return "Stand-in Android device"; } }

        public static string deviceName { get { return Environment.MachineName; } }

        public static DeviceType deviceType { get { return DeviceType.Handheld; } }
    }

    /// <summary>
    /// Integers kept by key in a file in persistentDataPath, so they last between runs.
    /// </summary>
    public static class PlayerPrefs
    {
        /// <summary>
        /// Unity's PlayerPrefs also keeps floats and strings; this stub keeps only ints, one
        /// key=value per line, and reads the whole file on every get.
        /// </summary>
        private static string strFile { get { return Path.Combine( Application.persistentDataPath, "PlayerPrefs.txt" ); } }

        private static Dictionary<string, int> dictLoad( )
        {
            Dictionary<string, int> t_dict = new Dictionary<string, int>( );
            if( File.Exists( strFile ) )
            {
                foreach( string t_strLine in File.ReadAllLines( strFile ) )
                {
                    int t_nSplit = t_strLine.LastIndexOf( '=' );
                    if( t_nSplit > 0 )
                        t_dict[ t_strLine.Substring( 0, t_nSplit ) ] = int.Parse( t_strLine.Substring( t_nSplit + 1 ) );
                }
            }
            return t_dict;
        }

        private static void vStore( Dictionary<string, int> p_dict )
        {
            List<string> t_lstLines = new List<string>( );
            foreach( KeyValuePair<string, int> t_Pair in p_dict )
                t_lstLines.Add( t_Pair.Key + "=" + t_Pair.Value );
            File.WriteAllLines( strFile, t_lstLines );
        }

        public static int GetInt( string p_strKey, int p_nDefault )
        {
            int t_nValue;
            return dictLoad( ).TryGetValue( p_strKey, out t_nValue ) ? t_nValue : p_nDefault;
        }

        public static void SetInt( string p_strKey, int p_nValue )
        {
            Dictionary<string, int> t_dict = dictLoad( );
            t_dict[ p_strKey ] = p_nValue;
            vStore( t_dict );
        }

        /// <summary>
        /// Every change is written at once, so there is nothing left to write here.
        /// </summary>
        public static void Save( )
        {
        }

        public static void DeleteAll( )
        {
            File.Delete( strFile );
        }
    }

    public static class Debug
    {
        public static void Log( object p_Message )
        {
            Console.WriteLine( p_Message );
        }

        public static void LogWarning( object p_Message )
        {
            Console.WriteLine( "Warning: " + p_Message );
        }

        public static void LogError( object p_Message )
        {
            Console.WriteLine( "Error: " + p_Message );
        }
    }

    public static class Resources
    {
        public static Object Load( string p_strPath )
        {
            return EngineHost.objLoadResource( p_strPath );
        }

        public static T Load<T>( string p_strPath ) where T : Object
        {
            return Load( p_strPath ) as T;
        }
    }

    public static class WWW
    {
        /// <summary>
        /// Form-encodes the text: a space becomes '+', other reserved characters %XX.
        /// </summary>
        public static string EscapeURL( string p_strText )
        {
            return Regex.Replace( System.Web.HttpUtility.UrlEncode( p_strText ), "%[0-9a-f]{2}", m => m.Value.ToUpperInvariant( ) );
        }
    }

    public static class Time
    {
        private static float ms_rTimeScale = 1f;

        public static float deltaTime { get; private set; }

        /// <summary>
        /// There is no smoothing in this stub: Unity's smoothDeltaTime averages recent frames,
        /// while here it is just deltaTime.
        /// </summary>
        public static float smoothDeltaTime { get { return deltaTime; } }

        public static float time { get; private set; }

        public static float timeScale
        {
            get { return ms_rTimeScale; }
            set { ms_rTimeScale = value; }
        }

        internal static void vAdvance( float p_rSeconds )
        {
            deltaTime = p_rSeconds * ms_rTimeScale;
            time += deltaTime;
        }

        internal static void vReset( )
        {
            deltaTime = 0f;
            time = 0f;
            ms_rTimeScale = 1f;
        }
    }

    public static class Input
    {
        public static bool GetKeyDown( KeyCode p_eKey )
        {
            return EngineHost.ms_setKeysDown.Contains( p_eKey );
        }
    }
}

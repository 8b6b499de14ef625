using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using System.Text;

using UnityEngine;

/// <summary>
/// We're going to need a bunch of really generic reused functions...
/// stash 'em here.
/// </summary>
public abstract class CTools
{
    #region Vars
    public static readonly UTF8Encoding m_Encoding = new UTF8Encoding();

    /// <summary>
    /// Null or empty falls back to "ActSelection", so assigning string.Empty resets the previous
    /// scene to that default.
    /// </summary>
    public static string PrevScene
    {
        get
        {
            if (string.IsNullOrEmpty(m_strPrevScene))
            {
                return "ActSelection";
            }

            return m_strPrevScene;
        }
        set { m_strPrevScene = value; }
    }
    private static string m_strPrevScene = string.Empty;

    /// <summary>
    /// Every read increments the counter and returns the new value, so the first read gives 9001
    /// and the next 9002. Read it once and keep the result.
    /// </summary>
    public static int EOLNumber
    {
        get { return m_unEOLNumber += 1; }
    }
    private static int m_unEOLNumber = 9000;

    /// <summary>
    /// Only vSetPaused changes this.
    /// </summary>
    public static bool fIsPaused { get; private set; }

    #endregion

    #region RestKit Asynchronous

	/// <summary>
	/// This only records the flag. Nothing here stops time or physics.
	/// </summary>
	public static void vSetPaused( bool p_fPaused )
    {
    	fIsPaused = p_fPaused;
    }

    #endregion

    #region Application Level

    /// <summary>
    /// Loads straight away with no transition. Use vFadeToScene or vTransitionToScene to go through
    /// SMSceneManager.
    /// </summary>
    public static void vLoadScene(string p_strScene)
    {
        Application.LoadLevel(p_strScene);
    }

    /// <summary>
    /// Same as vTransitionToScene except for the transition resource path handed to SMSceneManager.
    /// </summary>
    public static void vFadeToScene(string p_strScene)
    {
        SMSceneManager t_SMSceneManager = CSingletonComponent<SMSceneManager>.Instance;
        t_SMSceneManager.LoadScreen(p_strScene, "Transitions/SMFadeTransition");
    }

    public static void vTransitionToScene(string p_strScene)
    {
        SMSceneManager t_SMSceneManager = CSingletonComponent<SMSceneManager>.Instance;
        t_SMSceneManager.LoadScreen(p_strScene, "Transitions/LLWS Transition");
    }

    #endregion

    #region Special Functions

    /// <summary>
    /// Takes an integer value and tries to parse it as an enum
    /// </summary>
    /// <typeparam name="T">The Enum type to try and match the int to</typeparam>
    /// <param name="p_Value">The integer value to try and match</param>
    /// <param name="p_Default">The default enum to return.  If left blank, the built-in default value is returned instead.</param>
    /// <returns>Returns the matched value; if there is no match, returns a default (the built-in default value or the last supplied value)</returns>
    public static T FindEnum<T>(int p_nValue, [Optional] T p_Default) where T : struct
    {
        // Matches on the underlying int value, so the enum must be int-backed. Unboxing a value of
        // any other underlying type to int throws InvalidCastException.
        Array t_EnumArray = Enum.GetValues(typeof(T));
        for (int i=0; i < t_EnumArray.Length; i++)
        {
            if ((int)t_EnumArray.GetValue(i) == p_nValue)
            {
                return (T)Enum.ToObject(typeof(T), p_nValue);
            }
        }
        // When nothing matches and no default was passed, [Optional] gives default(T), which is
        // the zero value.
        return p_Default;
    }

    public static bool TryFindEnum<T>(int p_nValue, out T p_Enum, [Optional] T p_Default) where T : struct
    {
        Array t_EnumArray = Enum.GetValues(typeof(T));
        // The foreach unboxes each member to int, so this has the same int-backed rule as
        // FindEnum.
        foreach(int t_nEnumValue in t_EnumArray)
        {
            if (t_nEnumValue == p_nValue)
            {
                p_Enum = (T)Enum.ToObject(typeof(T), p_nValue);
                return true;
            }
        }

        p_Enum = p_Default;

        return false;
    }

    /// <summary>
    /// Takes a string and parses it as an enum equivalent.  Spaces are removed first; the rest
    /// of the string must be the *exact* duplicate of the enum name, down to capitalization.
    /// </summary>
    /// <typeparam name="T">The Enum to try and convert the string to</typeparam>
    /// <param name="p_strText">The string to attempt to change into an enum</param>
    /// <param name="p_Default">The default enum to return.  As such, you should always pick a first value in your enum list that is a proper default, or supply the default as a second parameter.</param>
    /// <returns>Returns either the parsed enum, or the default.</returns>
    public static T ParseEnum<T>(string p_strText, [Optional] T p_Default) where T : struct
    {
        // Null or empty text returns the default and never reaches Enum.Parse.
        if (string.IsNullOrEmpty(p_strText))
        {
            return p_Default;
        }

        // fix common issues with unity inspector display
        if( p_strText.Contains( " " ) )
        {
            // A name shown with spaces, like "Double Rainbow", becomes "DoubleRainbow".
            p_strText = p_strText.Replace( " ", string.Empty );
        }

        // IsDefined checks names only and is case-sensitive. Capitalisation must match, and the
        // ignoreCase flag on Parse never changes the result.
        if( Enum.IsDefined( typeof( T ), p_strText ) )
        {
            return (T)Enum.Parse( typeof( T ), p_strText, true );
        }

        return p_Default;
    }

    public static bool TryParseEnum<T>(string p_strText, out T p_Enum, [Optional] T p_Default) where T : struct
    {
        if (string.IsNullOrEmpty(p_strText))
        {
            p_Enum = p_Default;
            return false;
        }

        // fix common issues with unity inspector display
        if (p_strText.Contains(" "))
        {
            p_strText = p_strText.Replace(" ", string.Empty);
        }

        if (Enum.IsDefined(typeof(T), p_strText))
        {
            p_Enum = (T)Enum.Parse(typeof(T), p_strText, true);
            return true;
        }

        p_Enum = p_Default;
        return false;
    }

    /// <summary>
    /// Returns the first match in dictionary enumeration order, or null for a null dictionary, a
    /// null value or no match.
    /// </summary>
    public static T GetKeyFromValue<T, K>(Dictionary<T,K> p_Dict, K p_Value)
        where T : class
        where K : class
    {
        if (p_Dict != null && p_Value != null)
        {
            foreach (KeyValuePair<T, K> t_Element in p_Dict)
            {
                K t_Value = t_Element.Value;
                if (t_Value.Equals(p_Value))
                {
                    return t_Element.Key;
                }
            }
        }
        return null;
    }

    /// <summary>
    /// Returns the key of the dictionary based on supplying a value (assuming string for now I guess)
    /// </summary>
    /// <typeparam name="T">The object type of the dictionary Key</typeparam>
    /// <param name="p_Dict">The Dictionary to search</param>
    /// <param name="p_strValue">The value the dictionary maps to (uses simple lookup instead of .Equals() for speed)</param>
    /// <returns>The Key mapped to the Value, or null as a sentinel value (In the case of value types, the zero value is returned instead.)</returns>
    public static T GetKeyFromValue<T>(Dictionary<T, string> p_Dict, string p_strValue)
        where T : struct
    {
        if (p_Dict != null && !string.IsNullOrEmpty(p_strValue))
        {
            foreach (KeyValuePair<T, string> t_Element in p_Dict)
            {
                // Uses string ==, which is an ordinal, case-sensitive value comparison.
                if (t_Element.Value == p_strValue)
                {
                    return t_Element.Key;
                }
            }
        }
        // Returns the zero value of T, which looks the same as a real key whose value is zero.
        return new T();
    }

    /// <summary>
    /// returns a copy of the list in ascending order
    /// </summary>
    /// <param name="p_lstList">the list to sort</param>
    /// <returns>copy of the list in ascending order</returns>
    public static List<T> lstSort<T>( List<T> p_lstList )
        where T : IComparable
    {
        // Copies the list so the caller's order is kept. The elements themselves are shared, not
        // copied.
        List<T> lstCopy = new List<T>( p_lstList );

        vSort( ref lstCopy );

        return lstCopy;
    }

    public static void vSort<T>(ref List<T> p_lstList)
        where T : IComparable
    {
        vSort( ref p_lstList, 0, p_lstList.Count - 1 );
    }

    /// <summary>
    /// sorts list in ascending order
    /// </summary>
    /// <typeparam name="T">the type of the objects within the list</typeparam>
    /// <param name="p_lstList">the list to sort</param>
    public static void vSort<T>(ref List<T> p_lstList, int p_nMin, int p_nMax)
        where T : IComparable
    {
        // An empty range, such as 0..-1 for an empty list, has nothing to sort.
        if(p_nMin > p_nMax)
        {
            return;
        }

        // Quicksort with a middle pivot. min + (max - min) / 2 cannot overflow the way (min + max)
        // / 2 can. For min 2 and max 7 the pivot is 4. The sort is not stable, so equal elements
        // may change order.
        int pivot = p_nMin + (p_nMax - p_nMin) / 2;
        int i = p_nMin;
        int j = p_nMax;
        T t = p_lstList[ pivot ];
        
        while(i <= j)
        {
            while(p_lstList[i].CompareTo(t) < 0)
            {
                i++;
            }

            while(p_lstList[j].CompareTo(t) > 0)
            {
                j--;
            }

            // Elements equal to the pivot are swapped as well. That keeps both halves similar in
            // size when there are many duplicates.
            if(i <= j)
            {
                T tExchange = p_lstList[i];
                p_lstList[i] = p_lstList[j];
                p_lstList[j] = tExchange;
                i++;
                j--;
            }
        }

        // Recurses only into ranges of two or more elements: the left part [min, j] and the right
        // part [i, max].
        if(p_nMin < j)
        {
            vSort( ref p_lstList, p_nMin, j );
        }

        if(i < p_nMax)
        {
            vSort( ref p_lstList, i, p_nMax );
        }
    }

    /// <summary>
    /// sorts a copy of a list with doubles in ascending order
    /// </summary>
    /// <param name="p_lstList">the list to sort</param>
    /// <returns>sorted copy of the original list</returns>
    public static List<double> lstSort( List<double> p_lstList )
    {
        List<double> lstCopy = new List<double>( p_lstList );
        // The copy has the same Count as the source, so using the source's Count for the range is
        // the same.
        vSort( ref lstCopy, 0, p_lstList.Count - 1 );
        return lstCopy;
    }

    /// <summary>
    /// sorts a list of doubles recursively, in ascending order
    /// </summary>
    /// <param name="p_lstList">the list to sort</param>
    /// <param name="p_nMin">the lowest index in the range</param>
    /// <param name="p_nMax">the highest index in the range</param>
    public static void vSort(ref List<double> p_lstList, int p_nMin, int p_nMax)
    {
        if(p_nMin > p_nMax)
        {
            return;
        }

        // Same partitioning as the generic vSort, but compares the doubles with < and > instead of
        // CompareTo.
        int pivot = p_nMin + (p_nMax - p_nMin) / 2;
        int i = p_nMin;
        int j = p_nMax;
        double t = p_lstList[ pivot ];

        while(i <= j)
        {
            while(p_lstList[i] < t)
            {
                i++;
            }
            
            while(p_lstList[j] > t)
            {
                j--;
            }

            if(i <= j)
            {
                double tExchange = p_lstList[ i ];
                p_lstList[ i ] = p_lstList[ j ];
                p_lstList[ j ] = tExchange;
                i++;
                j--;
            }
        }

        if(p_nMin < j)
        {
            vSort( ref p_lstList, p_nMin, j );
        }

        if(i < p_nMax)
        {
            vSort( ref p_lstList, i, p_nMax );
        }
    }

    /// <summary>
    /// unsorts a copy of a list with the specified shuffle count
    /// </summary>
    /// <param name="p_lstList">the list to unsort</param>
    /// <param name="p_unShuffles">the number of times the list should be shuffled</param>
    /// <returns>unsorted copy of original list</returns>
    public static List<T> lstUnsort<T>( List<T> p_lstList, uint p_unShuffles = 50 )
    {
        List<T> lstCopy = new List<T>( p_lstList );
        vUnsort( ref lstCopy, p_unShuffles );
        return lstCopy;
    }

    public static void vUnsort<T>(ref List<T> p_lstList, uint p_unShuffles = 50)
    {
        vUnsort( ref p_lstList, 0, p_lstList.Count - 1, p_unShuffles );
    }

    /// <summary>
    /// unsorts the specified list with the specified shuffle count
    /// </summary>
    /// <typeparam name="T">the type of the object in the list to unsort</typeparam>
    /// <param name="p_lstList">the list to unsort</param>
    /// <param name="p_unShuffles">the number of times the list should be shuffled</param>
    public static void vUnsort<T>(ref List<T> p_lstList, int p_nMin, int p_nMax, uint p_unShuffles = 50)
    {
        // A one-element or empty range has nothing to swap.
        if(p_nMin >= p_nMax)
        {
            return;
        }

        for(uint i = 0; i < p_unShuffles; i++)
        {
            int t_randA = CRandomizer.nRandomInRange( p_nMin, p_nMax );
            int t_randB = 0;
            // Draws again until the second index differs, so every round swaps two different
            // positions.
            do
            {
                t_randB = CRandomizer.nRandomInRange( p_nMin, p_nMax );
            } while( t_randB == t_randA );

            T info = p_lstList[ t_randA ];
            p_lstList[ t_randA ] = p_lstList[ t_randB ];
            p_lstList[ t_randB ] = info;
        }
    }

    /// <summary>
    /// returns a value scaled within the specified range
    /// </summary>
    /// <param name="p_rValue">the value [0, 1] to scale</param>
    /// <param name="p_rMin">the minimum value of the range</param>
    /// <param name="p_rMax">the maximum value of the range</param>
    /// <returns>the value within the range, scaled from [0, 1] to [p_rMin, p_rMax]</returns>
    public static float rValueInRange(float p_rValue, float p_rMin, float p_rMax)
    {
        // Input outside [0, 1] is clamped first. With range [10, 20], 0.5 gives 15 and 1.5 gives
        // 20. Passing min greater than max reverses the scale.
        p_rValue = Mathf.Clamp01( p_rValue );
        return p_rMin + p_rValue * (p_rMax - p_rMin);
    }

    /// <summary>
    /// handles readability issues created with the inspector:
    /// setting new lines after returns and forming a concatenated list
    /// </summary>
    /// <param name="p_lstContents">the list to list print</param>
    /// <returns>the list in string format</returns>
    public static string strListContents<T>(List<T> p_lstContents)
    {
        // Elements are joined with "\n" and there is no trailing newline. An empty list gives
        // string.Empty.
        string t_strContents = string.Empty;

        for(int t_nIndex = 0; t_nIndex < p_lstContents.Count; t_nIndex++)
        {
            t_strContents += p_lstContents[t_nIndex].ToString();

            if(t_nIndex < p_lstContents.Count - 1)
            {
                t_strContents += "\n";
            }
        }

        return t_strContents;
    }

    /// <summary>
    /// assumes the list is parsed by newlines & ignores empty lines
    /// </summary>
    /// <param name="p_strList">the string containing a list</param>
    /// <returns>the list</returns>
    public static List<string> lstFromString( string p_strList )
    {
        List<string> lstContents = new List<string>();
        // '\n', ';' and '|' all separate entries. Whitespace is not trimmed.
        string[] arSplits = p_strList.Split( new char[] { '\n', ';', '|' }, StringSplitOptions.RemoveEmptyEntries );
        foreach(string t_item in arSplits)
        {
            // Entries shorter than two characters are dropped as well as empty ones, so a
            // one-letter item never makes it into the list.
            if(string.IsNullOrEmpty( t_item ) ||
                t_item.Length < 2)
            {
                continue;
            }

            lstContents.Add( t_item );
        }

        return lstContents;
    }

    public static Vector3 v3GetTrajectoryVelocity(Vector3 p_v3Start, Vector3 p_v3Target, float p_rTimeStep = 0f, float p_rDuration = 1f)
    {
        // A time step of 0 means use Time.smoothDeltaTime.
        float t_rTimeStep = p_rTimeStep == 0f ? Time.smoothDeltaTime : p_rTimeStep;

        // Rounded up. A step of 0.02 gives 50 moves per second, and 0.03 gives 34.
        float t_rMovesPerSecond = Mathf.Ceil( 1f / t_rTimeStep );
        float t_rDuration = p_rDuration;
        float t_rMovesForDuration = t_rDuration * t_rMovesPerSecond;
        // Gravity times step squared is the extra displacement each step adds from acceleration.
        Vector3 t_v3Acceleration = t_rTimeStep * t_rTimeStep * Physics.gravity;
        Vector3 t_v3Destination = p_v3Target;
        Vector3 t_v3Origin = p_v3Start;
        // Discrete kinematics: after n steps, position = origin + n*v + a*n(n+1)/2. Solving for v
        // gives (dest - origin - a*n(n+1)/2) / n. With duration 1 and step 0.02, n is 50.
        Vector3 t_v3InitialVelocity = -1f / t_rMovesForDuration * (t_v3Origin + (t_rMovesForDuration * t_rMovesForDuration + t_rMovesForDuration) * t_v3Acceleration / 2f - t_v3Destination);
        // Turns the per-step displacement into a per-second velocity.
        t_v3InitialVelocity /= t_rTimeStep;
        return t_v3InitialVelocity;
    }

    /// <summary>
    /// p_rAngle is the launch elevation in degrees. Speed is finite only strictly between 0 and 90,
    /// because at either end Tan or Sin(2θ) is zero.
    /// </summary>
    public static Vector3 v3GetTrajectoryVelocityWAngle(Vector3 p_v3Start, Vector3 p_v3Target, float p_rAngle)
    {
        // source http://forum.unity3d.com/threads/27542-Calculating-beginning-velocity-of-a-parabola
        Vector3 v3XZDif = p_v3Target - p_v3Start;
        // throw the y value away
        float rYDif = v3XZDif.y;
        v3XZDif.y = 0f;
        // next find the x - z magntiude to use for equations (this collapses the two dimensions into 1)
        float rOrigXZDif = v3XZDif.magnitude;
        // first set the y distance as the tangent point
        float rAngleInRad = p_rAngle * Mathf.Deg2Rad;
        v3XZDif.y = rOrigXZDif * Mathf.Tan( rAngleInRad );

        // account for the Y as well
        rOrigXZDif += rYDif / Mathf.Tan( rAngleInRad );

        // Range formula R = v² sin(2θ) / g solved for v. Abs keeps the Sqrt argument from going
        // negative.
        float rNewSpeed = Mathf.Sqrt( Mathf.Abs( rOrigXZDif * Physics.gravity.magnitude / Mathf.Sin( 2f * rAngleInRad ) ) );

        // The direction was tilted up by the launch angle at the earlier step, and this scales it
        // to that speed.
        return rNewSpeed * v3XZDif.normalized;
    }

    #endregion

    #region UI Tools

    /// <summary>
    /// Gets the aspect ratio of the given UISprite's backfill
    /// </summary>
    /// <param name="p_Sprite">The Sprite UI published on the NGUI atlas</param>
    /// <returns>Returns its aspect ratio to be used as background swizzling to enforce consistency across resolutions, sizes, and devices</returns>
    public static float rGetSpriteRatio(UISprite p_Sprite)
    {
        // A null sprite reports a square ratio of 1.
        if(p_Sprite == null)
        {
            return 1f;
        }

        return rGetSpriteRatio( p_Sprite.GetAtlasSprite() );
    }

    public static float rGetSpriteRatio(UISpriteData p_SpriteData)
    {
        if(p_SpriteData == null)
        {
            return 1f;
        }

        // Padding is counted so the ratio matches the untrimmed sprite. Width 100 with 10 padding
        // on each side gives 120; height 50 with 10 total padding gives 60; the ratio is 2.
        return ((float)(p_SpriteData.width + p_SpriteData.paddingLeft + p_SpriteData.paddingRight) / (float)(p_SpriteData.height + p_SpriteData.paddingBottom + p_SpriteData.paddingTop));
    }

    /// <summary>
    /// clamps the ratio of the sprite, & sets the keepAspectRatio properly
    /// </summary>
    /// <param name="p_Sprite">the sprite to clamp</param>
    public static void vClampSpriteRatio(UISprite p_Sprite)
    {
        if(p_Sprite == null)
        {
            return;
        }

        p_Sprite.aspectRatio = CTools.rGetSpriteRatio( p_Sprite );

        // Square or tall sprites are sized from height, and wide sprites from width.
        if(p_Sprite.aspectRatio <= 1)
        {
            p_Sprite.keepAspectRatio = UIWidget.AspectRatioSource.BasedOnHeight;
        }
        else
        {
            p_Sprite.keepAspectRatio = UIWidget.AspectRatioSource.BasedOnWidth;
        }
    }

    /// <summary>
    /// reverse of strColorToHex.  6 char length string
    /// </summary>
    public static Color32 clrHexToColor(string p_strHexColor)
    {
        // Expects exactly six hex digits, with no '#' and no alpha. Any other length returns
        // default(Color32), which is transparent black. Non-hex characters make byte.Parse throw
        // FormatException.
        if(p_strHexColor.Length != 6)
        {
            return default( Color32 );
        }

        // The Color constructor with three components sets alpha to 1, so the result is always
        // opaque.
        return new Color( byte.Parse( p_strHexColor.Substring( 0, 2 ), System.Globalization.NumberStyles.HexNumber ) / (float)byte.MaxValue,
                            byte.Parse( p_strHexColor.Substring( 2, 2 ), System.Globalization.NumberStyles.HexNumber ) / (float)byte.MaxValue,
                            byte.Parse( p_strHexColor.Substring( 4, 2 ), System.Globalization.NumberStyles.HexNumber ) / (float)byte.MaxValue);
    }

    public static string strColorToHex(Color32 p_Color)
    {
        // Alpha is dropped. Each channel is written as two upper-case hex digits, so (255, 0, 16)
        // gives "FF0010".
        return p_Color.r.ToString( "X2" ) + p_Color.g.ToString( "X2" ) + p_Color.b.ToString( "X2" );
    }

    #endregion

    #region Comparison/Things I Wish Simple Types Could Do

    public static string strRandomPlayerName()
    {
        // "D6" zero-pads to six digits, so 42 gives "Anon-000042".
        return "Anon-" + CRandomizer.nRandomInRange( 0, 999999 ).ToString( "D6" );
    }

    #endregion
}

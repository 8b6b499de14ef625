// Stand-in for NGUI's UIGrid, NGUITools and NGUIDebug.
using System;
using UnityEngine;

/// <summary>
/// Lays its active children out in rows of square cells, PER_LINE to a row.
/// </summary>
public class UIGrid : MonoBehaviour
{
    private const float CELL = 200f;
    private const int PER_LINE = 3;

    public void Reposition( )
    {
        int t_nIndex = 0;
        for( int i = 0; i < transform.childCount; i++ )
        {
            Transform t_Child = transform.GetChild( i );
            if( !t_Child.gameObject.activeSelf )
                continue;
            t_Child.localPosition = new Vector3( t_nIndex % PER_LINE * CELL, -( t_nIndex / PER_LINE ) * CELL, 0f );
            t_nIndex++;
        }
    }
}

public static class NGUITools
{
    /// <summary>
    /// Instantiates the prefab as a child of the parent, at its origin.
    /// </summary>
    public static GameObject AddChild( GameObject p_Parent, GameObject p_Prefab )
    {
        GameObject t_Child = (GameObject)UnityEngine.Object.Instantiate( p_Prefab );
        t_Child.transform.parent = p_Parent.transform;
        t_Child.transform.localPosition = Vector3.zero;
        t_Child.transform.rotation = Quaternion.identity;
        t_Child.transform.localScale = new Vector3( 1f, 1f, 1f );
        t_Child.layer = p_Parent.layer;
        return t_Child;
    }

    public static void Destroy( UnityEngine.Object p_Object )
    {
        UnityEngine.Object.Destroy( p_Object );
    }

    /// <summary>
    /// Stands in for the sound device: prints the clip's name.
    /// </summary>
    public static void PlaySound( AudioClip p_Clip )
    {
        if( p_Clip != null )
            Console.WriteLine( "[sound] " + p_Clip.name );
    }
}

public static class NGUIDebug
{
    public static void Log( params object[] p_aObjects )
    {
        Console.WriteLine( string.Join( ", ", p_aObjects ) );
    }
}

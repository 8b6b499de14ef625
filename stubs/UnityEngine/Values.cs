// Stand-in for Unity's value types: Vector2, Vector3, Quaternion, Color, Color32, LayerMask and
// Mathf, computing for real.
using System;

namespace UnityEngine
{
    public struct Vector2
    {
        public float x;
        public float y;

        public Vector2( float p_rX, float p_rY )
        {
            x = p_rX;
            y = p_rY;
        }

        public static Vector2 zero { get { return new Vector2( 0f, 0f ); } }

        public static Vector2 operator +( Vector2 p_A, Vector2 p_B ) { return new Vector2( p_A.x + p_B.x, p_A.y + p_B.y ); }
        public static Vector2 operator *( Vector2 p_A, float p_r ) { return new Vector2( p_A.x * p_r, p_A.y * p_r ); }

        public static implicit operator Vector3( Vector2 p_V ) { return new Vector3( p_V.x, p_V.y, 0f ); }

        public static Vector2 Lerp( Vector2 p_A, Vector2 p_B, float p_rT )
        {
            p_rT = Mathf.Clamp01( p_rT );
            return new Vector2( p_A.x + ( p_B.x - p_A.x ) * p_rT, p_A.y + ( p_B.y - p_A.y ) * p_rT );
        }

        public override string ToString( ) { return "(" + x.ToString( "F1" ) + ", " + y.ToString( "F1" ) + ")"; }
    }

    /// <summary>
    /// Has no == or != operators, unlike Unity's Vector3, whose equality allows a tiny tolerance,
    /// so comparing two of these with == does not compile.
    /// </summary>
    public struct Vector3
    {
        public float x;
        public float y;
        public float z;

        public Vector3( float p_rX, float p_rY, float p_rZ )
        {
            x = p_rX;
            y = p_rY;
            z = p_rZ;
        }

        public static Vector3 zero { get { return new Vector3( 0f, 0f, 0f ); } }

        public float magnitude { get { return (float)Math.Sqrt( x * x + y * y + z * z ); } }

        public Vector3 normalized
        {
            get
            {
                float t_rLength = magnitude;
                return t_rLength > 1E-05f ? this / t_rLength : zero;
            }
        }

        public static Vector3 Scale( Vector3 p_A, Vector3 p_B ) { return new Vector3( p_A.x * p_B.x, p_A.y * p_B.y, p_A.z * p_B.z ); }

        public static Vector3 operator +( Vector3 p_A, Vector3 p_B ) { return new Vector3( p_A.x + p_B.x, p_A.y + p_B.y, p_A.z + p_B.z ); }
        public static Vector3 operator -( Vector3 p_A, Vector3 p_B ) { return new Vector3( p_A.x - p_B.x, p_A.y - p_B.y, p_A.z - p_B.z ); }
        public static Vector3 operator *( Vector3 p_A, float p_r ) { return new Vector3( p_A.x * p_r, p_A.y * p_r, p_A.z * p_r ); }
        public static Vector3 operator *( float p_r, Vector3 p_A ) { return p_A * p_r; }
        public static Vector3 operator /( Vector3 p_A, float p_r ) { return new Vector3( p_A.x / p_r, p_A.y / p_r, p_A.z / p_r ); }

        public static implicit operator Vector2( Vector3 p_V ) { return new Vector2( p_V.x, p_V.y ); }

        public override string ToString( ) { return "(" + x.ToString( "F1" ) + ", " + y.ToString( "F1" ) + ", " + z.ToString( "F1" ) + ")"; }
    }

    public struct Quaternion
    {
        public float x;
        public float y;
        public float z;
        public float w;

        public static Quaternion identity { get { return new Quaternion { w = 1f }; } }
    }

    public struct Color
    {
        public float r;
        public float g;
        public float b;
        public float a;

        public Color( float p_rR, float p_rG, float p_rB, float p_rA )
        {
            r = p_rR;
            g = p_rG;
            b = p_rB;
            a = p_rA;
        }

        public Color( float p_rR, float p_rG, float p_rB ) : this( p_rR, p_rG, p_rB, 1f )
        {
        }

        public static Color red { get { return new Color( 1f, 0f, 0f ); } }
        public static Color black { get { return new Color( 0f, 0f, 0f ); } }

        public static implicit operator Color32( Color p_Color )
        {
            return new Color32( (byte)Mathf.RoundToInt( Mathf.Clamp01( p_Color.r ) * 255f ), (byte)Mathf.RoundToInt( Mathf.Clamp01( p_Color.g ) * 255f ),
                                (byte)Mathf.RoundToInt( Mathf.Clamp01( p_Color.b ) * 255f ), (byte)Mathf.RoundToInt( Mathf.Clamp01( p_Color.a ) * 255f ) );
        }
    }

    public struct Color32
    {
        public byte r;
        public byte g;
        public byte b;
        public byte a;

        public Color32( byte p_r, byte p_g, byte p_b, byte p_a )
        {
            r = p_r;
            g = p_g;
            b = p_b;
            a = p_a;
        }
    }

    /// <summary>
    /// Holds only the value field, while Unity's LayerMask also converts implicitly to and from
    /// int.
    /// </summary>
    public struct LayerMask
    {
        public int value;
    }

    public static class Mathf
    {
        public const float Deg2Rad = (float)( Math.PI / 180.0 );

        public static float Max( float p_rA, float p_rB ) { return p_rA > p_rB ? p_rA : p_rB; }
        public static int Max( int p_nA, int p_nB ) { return p_nA > p_nB ? p_nA : p_nB; }

        public static float Max( params float[] p_aValues )
        {
            float t_rMax = p_aValues.Length > 0 ? p_aValues[ 0 ] : 0f;
            foreach( float t_r in p_aValues )
                t_rMax = Max( t_rMax, t_r );
            return t_rMax;
        }

        public static int Max( params int[] p_aValues )
        {
            int t_nMax = p_aValues.Length > 0 ? p_aValues[ 0 ] : 0;
            foreach( int t_n in p_aValues )
                t_nMax = Max( t_nMax, t_n );
            return t_nMax;
        }

        public static int Abs( int p_n ) { return Math.Abs( p_n ); }
        public static float Abs( float p_r ) { return Math.Abs( p_r ); }
        public static int FloorToInt( float p_r ) { return (int)Math.Floor( p_r ); }
        public static int RoundToInt( float p_r ) { return (int)Math.Round( p_r ); }
        public static float Ceil( float p_r ) { return (float)Math.Ceiling( p_r ); }
        public static float Clamp01( float p_r ) { return p_r < 0f ? 0f : ( p_r > 1f ? 1f : p_r ); }
        public static float Lerp( float p_rA, float p_rB, float p_rT ) { return p_rA + ( p_rB - p_rA ) * Clamp01( p_rT ); }
        public static float Sqrt( float p_r ) { return (float)Math.Sqrt( p_r ); }
        public static float Sin( float p_r ) { return (float)Math.Sin( p_r ); }
        public static float Tan( float p_r ) { return (float)Math.Tan( p_r ); }
    }
}

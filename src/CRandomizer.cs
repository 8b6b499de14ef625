/*
 * Static dice and range helpers that share one System.Random. The first use seeds it from the
 * device identifier unless one of the seeding methods has already replaced it. nRollFromString
 * parses dice expressions, and the other helpers wrap Next and NextDouble, putting the bounds in
 * order first.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class CRandomizer
{
	private static System.Random	ms_Random;
	/// <summary>
	/// Seeding is lazy, so values repeat per device unless vTimeSeed or vManualSeed is called
	/// first.
	/// </summary>
	public static System.Random		Engine	{ get { if( ms_Random == null ) vDeviceSeed(); return ms_Random; } }

	public static void vTimeSeed()
	{
		ms_Random = new System.Random();
	}

	public static void vDeviceSeed()
	{
		ms_Random = new System.Random( SystemInfo.deviceUniqueIdentifier.GetHashCode() );
	}

	public static void vManualSeed( int p_nSeed )
	{
		ms_Random = new System.Random( p_nSeed );
	}

	public static int nRollD( int p_nDie )
	{
		// Upper bound of Next is exclusive, so the +1 gives 1..p_nDie inclusive.
		return Engine.Next( 1, p_nDie + 1 );
	}

	/// <summary>
	/// Parses "+" terms, then "*" factors, then "NdM" dice, recursing on each part; "2d6+3" sums a
	/// 2..12 roll with 3, and "2*d4" multiplies 2 by a 1..4 roll.
	/// </summary>
	public static int nRollFromString( string p_strRoll )
	{
		int nResult	= 0;

		string[] astrSplit	= p_strRoll.Split( new char[]{'+'} );

		if( astrSplit.Length > 1 )
		{
			foreach( string strModifier in astrSplit )
				nResult	+= nRollFromString( strModifier );
		}
		else
		{
			string[] astrRolls	= astrSplit[0].Split( new char[]{'*'} );

			if( astrRolls.Length > 1 )
			{
				nResult	= 1;

				foreach( string strRoll in astrRolls )
					nResult	*= nRollFromString( strRoll );
			}
			else
			{
				string[] astrRoll	= astrRolls[0].Split( new char[]{'d'} );

				// A missing count such as in "d20" fails to parse and becomes 0, which the loop
				// below treats as one die.
				if( int.TryParse( astrRoll[0].Trim(), out nResult ) == false )
					nResult	= 0;

				for( int n = 1; n < astrRoll.Length; n++ )
				{
					int	nDie;

					// A missing or unreadable die size, as in "3d", rolls six-sided dice.
					if( int.TryParse( astrRoll[n].Trim(), out nDie ) == false )
						nDie = 6;

					int	nRoll = 0;

					for( int nCount = 0; nCount < (nResult == 0 ? 1 : nResult); ++nCount )
						nRoll += Engine.Next( 1, nDie + 1 );

					// The rolled total replaces the count, so "2d6" returns 2..12.
					nResult	= nRoll;
				}
			}
		}

		return nResult;
	}

	public static int nRollD2 { get { return Engine.Next( 1, 3) ; } }
	public static int nRollD3 { get { return Engine.Next( 1, 4 ); } }
	public static int nRollD4 { get { return Engine.Next( 1, 5 ); } }
	public static int nRollD6 { get { return Engine.Next( 1, 7 ); } }
	public static int nRollD8 { get { return Engine.Next( 1, 9 ); } }
	public static int nRollD10 { get { return Engine.Next( 1, 11 ); } }
	public static int nRollD12 { get { return Engine.Next( 1, 13 ); } }
	public static int nRollD20 { get { return Engine.Next( 1, 21 ); } }
	public static int nRollD100 { get { return Engine.Next( 1, 101 ); } }

	public static bool fRandom { get { return nRollD2 == 1; } }

	public static int nRandomInRange( int p_nMin, int p_nMax )
	{
		if( p_nMin > p_nMax )
		{
			int nTemp	= p_nMin;
			p_nMin		= p_nMax;
			p_nMax		= nTemp;
		}

		// Both bounds are inclusive, so (3, 1) is swapped and yields 1, 2 or 3.
		return Engine.Next( p_nMin, p_nMax + 1 );
	}
	public static uint unRandomInRange( uint p_unMin, uint p_unMax )
	{
		if( p_unMin > p_unMax )
		{
			uint unTemp	= p_unMin;
			p_unMin		= p_unMax;
			p_unMax		= unTemp;
		}
		
		return (uint)Mathf.Abs( Engine.Next( (int)p_unMin, (int)p_unMax + 1 ) );
	}

	public static float rRandomInRange( float p_rMin, float p_rMax )
	{
		if( p_rMin > p_rMax )
		{
			float rTemp	= p_rMin;
			p_rMin		= p_rMax;
			p_rMax		= rTemp;
		}

		// NextDouble is below 1, so the result can equal the minimum but not reach the maximum.
		return (float)(Engine.NextDouble () * (p_rMax - p_rMin) + p_rMin);
	}

	public static double dRandomInRange( double p_dMin, double p_dMax )
	{
		if( p_dMin > p_dMax )
		{
			double dTemp= p_dMin;
			p_dMin		= p_dMax;
			p_dMax		= dTemp;
		}

		return Engine.NextDouble () * (p_dMax - p_dMin) + p_dMin;
	}

	public static T GetRandom<T>( T[] p_aT ) where T : class
	{
		// The index range 0..Length-1 is inclusive, so every element can be chosen.
		return p_aT[nRandomInRange( 0, p_aT.Length - 1 )];
	}
	public static T GetRandom<T>( List<T> p_lstT ) where T : class
	{
		return p_lstT[nRandomInRange( 0, p_lstT.Count - 1 )];
	}

	public static int nRandom()
	{
		return Engine.Next ();
	}

	public static uint unRandom()
	{
		return (uint)Engine.Next ();
	}

	public static float rRandom()
	{
		// Spans 0 up to, but not including, float.MaxValue, rather than the 0..1 range that
		// NextDouble returns.
		return (float)Engine.NextDouble() * float.MaxValue;
	}

	public static double dRandom()
	{
		return Engine.NextDouble() * double.MaxValue;
	}
}

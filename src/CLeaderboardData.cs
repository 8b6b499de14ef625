/*
 * Holds one leaderboard key, taken from the Android constructor argument.
 */
using UnityEngine;

public class CLeaderboardData
{
	public string strKey { get; private set; }

	public CLeaderboardData( string p_strKeyIOS, string p_strKeyAndroid, string p_strKeyKindle )
	{
		strKey = p_strKeyAndroid;
	}
}

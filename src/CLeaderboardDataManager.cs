/*
 * Static table of leaderboard keys, read by position: score, distance, unicorn distance, then one
 * entry built from empty strings.
 */
using UnityEngine;

public class CLeaderboardDataManager
{
	public static readonly CLeaderboardData[ ] msr_aLeaderboardDatas = new CLeaderboardData[ ]
	{
		new CLeaderboardData( "littledictator.respectablescore", "<GPGS_SCORE_LEADERBOARD_ID>", "<GPGS_SCORE_LEADERBOARD_ID>" ), //Score
		new CLeaderboardData( "littledictator.distance", "<GPGS_DISTANCE_LEADERBOARD_ID>", "<GPGS_DISTANCE_LEADERBOARD_ID>" ), //Distance
		new CLeaderboardData( "littledictator.unicorning", "<GPGS_UNICORN_LEADERBOARD_ID>", "<GPGS_UNICORN_LEADERBOARD_ID>" ), //Unicorn distance
		new CLeaderboardData( string.Empty, string.Empty, string.Empty )
	};
}

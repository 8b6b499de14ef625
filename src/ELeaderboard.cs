/// <summary>
/// Leaderboards, in the order of CLeaderboardDataManager.msr_aLeaderboardDatas.
/// </summary>
public enum ELeaderboard
{
    HighScore,
    HighDistance,
    HighDistanceUnicorn,
    HighScoreUnicorn
}

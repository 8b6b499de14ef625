/// <summary>
/// Achievements, in the order of CAchievementDataManager.msr_aAchievementDatas.
/// </summary>
public enum EAchievement
{
    /// <summary>
    /// Numbering starts at 0, with no Nil or Max member, unlike EConsumable and EMissileType.
    /// Inserting or reordering members shifts the index of every later one.
    /// </summary>
    Launch10,
    Launch100,
    Launch500,
    Launch1000,
    Distance10,
    Distance20,
    Distance50,
    Distance100,
    TotalDistance100,
    TotalDistance500,
    TotalDistance1000,
    UseCognac,
    UseCognac1708,
    UseDoubleRainbow,
    UseBasketBall,
    RideTaepodong8,
    RideGiantRabbit,
    ConnectFacebook,
    PostFacebook,
    ConnectTwitter,
    PostTwitter,
    DailyPlayWeek,
    DailyPlayMonth,
    UnicornRider
}

/*
 * Defines a fixed table of 24 achievements as CAchievementData entries. Each entry gives a float
 * that becomes rMaxValue, three key strings of which only the third is kept as strKey, a coin
 * reward and a consumable dictionary that the constructor copies. Coin rewards range from 0 to
 * 3000. Nothing here builds or changes entries after the array is created.
 */
using System.Collections.Generic;


/// <summary>
/// The class has no instance state; its only member is the static array below.
/// </summary>
public class CAchievementDataManager
{
    /// <summary>
    /// readonly stops reassigning the array but not replacing its elements, which would change the
    /// data every reader sees. For example, the second entry has rMaxValue 100, strKey from its
    /// third argument, 150 coins and one each of BasketBall and DoubleRainbow, so vRedeemReward
    /// adds 150 to the profile coins and increments both consumables by 1. Entries given an empty
    /// dictionary pay coins only, and the last entry also pays 0 coins, so redeeming it changes
    /// nothing. Two entries pass string.Empty for every key, so their strKey is empty while they
    /// still carry rewards.
    /// </summary>
    public static readonly CAchievementData[] msr_aAchievementDatas = new CAchievementData[]
    {
        new CAchievementData(10f, "littledictator.launchtestalpha", "CgkIwbKutqASEAIQAQ", "CgkIwbKutqASEAIQAQ", 15,
            new Dictionary<EConsumable, uint>(){{ EConsumable.BasketBall, 1 }}),
        new CAchievementData(100f, "littledictator.donottalkidly", "CgkIwbKutqASEAIQAg", "CgkIwbKutqASEAIQAg", 150,
            new Dictionary<EConsumable, uint>(){{ EConsumable.BasketBall, 1 }, { EConsumable.DoubleRainbow, 1 }}),
        new CAchievementData(500f, "littledictator.axisofevil", "CgkIwbKutqASEAIQBQ", "CgkIwbKutqASEAIQBQ", 1000,
            new Dictionary<EConsumable, uint>(){{ EConsumable.Cognac, 5 }}),
        new CAchievementData(1000f, "littledictator.rideitlikeapegasus", "CgkIwbKutqASEAIQBw", "CgkIwbKutqASEAIQBw", 2000,
            new Dictionary<EConsumable, uint>(){{ EConsumable.BasketBall, 5 }, { EConsumable.Cognac, 5 }, { EConsumable.DoubleRainbow, 5 }}),
        new CAchievementData(1f, "littledictator.distancetestalpha", "CgkIwbKutqASEAIQAw", "CgkIwbKutqASEAIQAw", 5,
            new Dictionary<EConsumable, uint>()),
        new CAchievementData(1f, "littledictator.gettingbetter", "CgkIwbKutqASEAIQCA", "CgkIwbKutqASEAIQCA", 10,
            new Dictionary<EConsumable, uint>(){{ EConsumable.Cognac, 1 }}),
        new CAchievementData(1f, "littledictator.almostmadeitout", "CgkIwbKutqASEAIQCQ", "CgkIwbKutqASEAIQCQ", 15,
            new Dictionary<EConsumable, uint>(){{ EConsumable.BasketBall, 1 }}),
        new CAchievementData(1f, "littledictator.nihao", "CgkIwbKutqASEAIQCg", "CgkIwbKutqASEAIQCg", 25,
            new Dictionary<EConsumable, uint>(){{ EConsumable.BasketBall, 2 }}),
        new CAchievementData(100f, "littledictator.perseverance", "CgkIwbKutqASEAIQCw", "CgkIwbKutqASEAIQCw", 5,
            new Dictionary<EConsumable, uint>()),
        new CAchievementData(500f, "littledictator.dilligence", "CgkIwbKutqASEAIQDA", "CgkIwbKutqASEAIQDA", 10,
            new Dictionary<EConsumable, uint>()),
        new CAchievementData(1000f, "littledictator.deathtoimperialists", "CgkIwbKutqASEAIQDQ", "CgkIwbKutqASEAIQDQ", 20,
            new Dictionary<EConsumable, uint>(){{ EConsumable.Cognac, 2 }, { EConsumable.BasketBall, 2 }}),
        new CAchievementData(1f, "littledictator.onefordprk", "CgkIwbKutqASEAIQEw", "CgkIwbKutqASEAIQEw", 10,
            new Dictionary<EConsumable, uint>()),
        new CAchievementData(1708f, "littledictator.onebetterthandad", "CgkIwbKutqASEAIQFA", "CgkIwbKutqASEAIQFA", 1000,
            new Dictionary<EConsumable, uint>(){{ EConsumable.Cognac, 5 }}),
        new CAchievementData(1f, "littledictator.adprkinvention", "CgkIwbKutqASEAIQFQ", "CgkIwbKutqASEAIQFQ", 10,
            new Dictionary<EConsumable, uint>()),
        new CAchievementData(1f, "littledictator.globetrotting", "CgkIwbKutqASEAIQDg", "CgkIwbKutqASEAIQDg", 10,
            new Dictionary<EConsumable, uint>()),
        new CAchievementData(1f, "littledictator.nukecowboy", "CgkIwbKutqASEAIQDw", "CgkIwbKutqASEAIQDw", 25,
            new Dictionary<EConsumable, uint>()),
        new CAchievementData(1f, "littledictator.thereusedtobe12", "CgkIwbKutqASEAIQEA", "CgkIwbKutqASEAIQEA", 2500,
            new Dictionary<EConsumable, uint>(){{ EConsumable.DoubleRainbow, 5 }}),
        new CAchievementData(1f, "littledictator.facepage", "CgkIwbKutqASEAIQFw", "CgkIwbKutqASEAIQFw", 50,
            new Dictionary<EConsumable, uint>(){{ EConsumable.Cognac, 1 }}),
        new CAchievementData(1f, string.Empty, string.Empty, string.Empty, 100,
            new Dictionary<EConsumable, uint>(){{ EConsumable.BasketBall, 4 }}),
        new CAchievementData(1f, string.Empty, string.Empty, string.Empty, 50,
            new Dictionary<EConsumable, uint>(){{ EConsumable.DoubleRainbow, 4 }}),
        new CAchievementData(1f, "littledictator.tweet", "CgkIwbKutqASEAIQFg", "CgkIwbKutqASEAIQFg", 50,
            new Dictionary<EConsumable, uint>(){{ EConsumable.Cognac, 1 }}),
        new CAchievementData(7f, "littledictator.neversurrender", "CgkIwbKutqASEAIQEQ", "CgkIwbKutqASEAIQEQ", 500,
            new Dictionary<EConsumable, uint>()),
        new CAchievementData(30f, "littledictator.insultthewest", "CgkIwbKutqASEAIQEg", "CgkIwbKutqASEAIQEg", 3000,
            new Dictionary<EConsumable, uint>()),
        new CAchievementData(1f, "littledictator.unicornsbelongtous", "CgkIwbKutqASEAIQBA", "CgkIwbKutqASEAIQBA", 0,
            new Dictionary<EConsumable, uint>())
    };
}

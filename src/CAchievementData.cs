/*
 * Holds one achievement's fixed data and pays out its reward. The constructor copies the settings,
 * and vRedeemReward adds the coin amount to the profile and increments each consumable by its
 * count.
 */
using System.Collections.Generic;


public class CAchievementData
{
    public CAchievementData(float p_rMaxValue, string p_strKeyIOS, string p_strKeyAndroid,
        string p_strKeyKindle, int p_unCurrency = 0,
        Dictionary<EConsumable, uint> p_dictConsumables = null)
    {
        rMaxValue = p_rMaxValue;
        // Only the Android key argument is stored; the iOS and Kindle arguments are not kept.
        strKey = p_strKeyAndroid;
        unCurrencyReward = p_unCurrency;
        // Copies the caller's dictionary into a new one, so later edits to the argument do not
        // change this reward; a null argument leaves it empty.
        dictConsumableReward = new Dictionary<EConsumable, uint>();
        if (p_dictConsumables != null)
        {
            foreach (EConsumable t_Key in p_dictConsumables.Keys)
            {
                dictConsumableReward.Add(t_Key, p_dictConsumables[t_Key]);
            }
        }
    }

    public string strKey
    {
        get;
        private set;
    }

    public float rMaxValue
    {
        get;
        private set;
    }

    public int unCurrencyReward
    {
        get;
        private set;
    }

    public Dictionary<EConsumable, uint> dictConsumableReward
    {
        get;
        private set;
    }

    /// <summary>
    /// Nothing here records that the reward was redeemed, so each call grants the full reward
    /// again.
    /// </summary>
    public void vRedeemReward()
    {
        CGlobals.Profile.unCoins += unCurrencyReward;
        if (dictConsumableReward != null)
        {
            foreach (EConsumable t_Consumable in dictConsumableReward.Keys)
            {
                CGlobals.Profile.vIncrementConsumable(t_Consumable, (int)dictConsumableReward[t_Consumable]);
            }
        }
    }
}

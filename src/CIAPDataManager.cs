/*
 * Holds the in-app purchase catalogue, which the static constructor builds once, and offers three
 * lookups over it. nTotalIAPItems and lstSKU both skip entries whose strSKU is null or empty.
 * GetItemFromSKU skips nothing and returns the first entry whose strSKU equals the argument. All
 * three walk the array in declaration order.
 */
using System.Collections.Generic;


public abstract class CIAPDataManager
{
    /// <summary>
    /// Assigned only in the static constructor. The methods read strSKU without a null check, so
    /// adding a null element would make them throw.
    /// </summary>
    public static readonly CIAPData[] msr_aIAPData;

    /// <summary>
    /// the number of IAP items we have
    /// _not_ including non-applicable
    /// </summary>
    /// <returns>the number of IAP items</returns>
    public static int nTotalIAPItems()
    {
        int t_unItems = 0;
        for(int i = 0; i < CIAPDataManager.msr_aIAPData.Length; i++)
        {
            CIAPData t_data = CIAPDataManager.msr_aIAPData[ i ];
            // Applying the same skip rule as lstSKU keeps this count equal to lstSKU().Count; with
            // all nine current entries holding a SKU, the count is 9.
            if(string.IsNullOrEmpty( t_data.strSKU ))
            {
                continue;
            }

            t_unItems++;
        }

        return t_unItems;
    }

    /// <summary>
    /// returns a list of the SKU of the IAP items the user can purchase
    /// not including blank ones
    /// </summary>
    /// <returns>the SKU list</returns>
    public static List<string> lstSKU()
    {
        List<string> t_lstSKU = new List<string>();
        for(int i = 0; i < CIAPDataManager.msr_aIAPData.Length; i++)
        {
            CIAPData t_data = CIAPDataManager.msr_aIAPData[ i ];
            if(string.IsNullOrEmpty( t_data.strSKU ))
            {
                continue;
            }

            // A new list is built on each call in array order, so callers may change it without
            // affecting the catalogue.
            t_lstSKU.Add( t_data.strSKU );
        }

        return t_lstSKU;
    }

    /// <summary>
    /// gets an IAP item matching the supplied SKU
    /// </summary>
    /// <param name="p_strSKU">the SKU of the IAP item</param>
    /// <returns>the matching IAP item, and null if no match is found</returns>
    public static CIAPData GetItemFromSKU(string p_strSKU)
    {
        for(int i = 0; i < CIAPDataManager.msr_aIAPData.Length; i++)
        {
            CIAPData t_data = CIAPDataManager.msr_aIAPData[ i ];
            // String == compares by value and is case sensitive, so the SKU must match exactly.
            // Entries with an empty SKU are not skipped here, so a null or empty argument can
            // match one of those.
            if(t_data.strSKU == p_strSKU)
            {
                return t_data;
            }
        }

        // Reached when no entry matches, so callers must check the result for null.
        return null;
    }

    /// <summary>
    /// Runs once, before the first access to any static member, so each method always sees the
    /// filled array.
    /// </summary>
    static CIAPDataManager()
    {
        // Builds nine entries. Their order sets the order of lstSKU's result and decides which
        // entry GetItemFromSKU returns if two share a SKU.
        msr_aIAPData = new CIAPData[]{
            new CIAPData( "iap_StarterKit_name", "iap_StarterKit_desc", "iap_StarterKit_icon", 9.99f, "littledictator.starterkit", "littledictator.starterkit", "littledictator.starterkit", 3745, true, true, new Dictionary<EConsumable, uint>(), true),
            new CIAPData( "iap_Coins_01_name", "iap_Coins_01_desc", "iap_Coins_01_icon", 0.99f, "littledictator.asnifterofwon", "littledictator.asnifterofwon", "littledictator.asnifterofwon", 250, false, false, new Dictionary<EConsumable, uint>(){ { EConsumable.Cognac, 1 }}, true ),
            new CIAPData( "iap_Coins_02_name", "iap_Coins_02_desc", "iap_Coins_02_icon", 1.99f, "littledictator.lushedout", "littledictator.lushedout", "littledictator.lushedout", 550, false, false, new Dictionary<EConsumable, uint>(){ { EConsumable.Cognac, 10}}, true ),
            new CIAPData( "iap_Coins_03_name", "iap_Coins_03_desc", "iap_Coins_03_icon", 4.99f, "littledictator.rocketfunding", "littledictator.rocketfunding", "littledictator.rocketfunding", 1560, false, true, new Dictionary<EConsumable, uint>(){ { EConsumable.Cognac, 10 }}, true ),
            new CIAPData( "iap_Coins_04_name", "iap_Coins_04_desc", "iap_Coins_04_icon", 9.99f, "littledictator.globetrottingpack", "littledictator.globetrottingpack", "littledictator.globetrottingpack", 3745, false, true, new Dictionary<EConsumable, uint>(){ { EConsumable.BasketBall, 3 }}, true ),
            new CIAPData( "iap_Coins_05_name", "iap_Coins_05_desc", "iap_Coins_05_icon", 24.99f, "littledictator.worldconquerkit", "littledictator.worldconquerkit", "littledictator.worldconquerkit", 10950, false, true, new Dictionary<EConsumable, uint>(){ { EConsumable.Cognac, 10 }, { EConsumable.BasketBall, 3 } }, true ),
            new CIAPData( "iap_Coins_06_name", "iap_Coins_06_desc", "iap_Coins_06_icon", 99.99f, "littledictator.unicornbooty", "littledictator.unicornbooty", "littledictator.unicornbooty", 50000, true, true, new Dictionary<EConsumable, uint>(){ { EConsumable.DoubleRainbow, 10 } }, true ),
            new CIAPData( "iap_CoinDoubler_name", "iap_CoinDoubler_desc", "iap_CoinDoubler_icon", 4.99f, "littledictator.gophacker", "littledictator.gophacker", "littledictator.gophacker", 0, true, false, new Dictionary<EConsumable, uint>(), false ),
            new CIAPData( "iap_Ads_name", "iap_Ads_desc", "iap_Ads_icon", 2.99f, "littledictator.adremover", "littledictator.adremover", "littledictator.adremover", 0, false, true, new Dictionary<EConsumable, uint>(), false )
        };
    }
}

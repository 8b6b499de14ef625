/// <summary>
/// In-app purchases, in the order of CIAPDataManager.msr_aIAPData.
/// </summary>
public enum EIAPType
{
    StarterKit,
    Coins01,
    Coins02,
    Coins03,
    Coins04,
    Coins05,
    Coins06,
    CoinDoubler,
    RemoveAds
}

/// <summary>
/// Power-ups, in the order of CConsumableDataManager.msr_aConsumableDatas.
/// </summary>
public enum EConsumable
{
    Nil = -1,
    Cognac,
    BasketBall,
    DoubleRainbow,
    Max
}

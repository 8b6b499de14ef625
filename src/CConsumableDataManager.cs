/// <summary>
/// Holds three fixed consumable entries, each with name, description and icon ids, then unCost and
/// rValue; Cognac has cost 15 and value 1.
/// </summary>
public class CConsumableDataManager {
    public static readonly CConsumableData[] msr_aConsumableDatas = new CConsumableData[]{
            new CConsumableData("cons_Cognac_name", "cons_Cognac_desc", "cons_Cognac_icon", 15, 1f),
            new CConsumableData("cons_BasketBall_name", "cons_BasketBall_desc", "cons_BasketBall_icon", 30, 20f),
            new CConsumableData("cons_DoubleRainbow_name", "cons_DoubleRainbow_desc", "cons_DoubleRainbow_icon", 50, 3f)
        };
}

/// <summary>
/// for consumable loot
/// </summary>
public class CConsumableData
{
    /// <summary>
    /// The three ID strings are localization keys, not display text.
    /// </summary>
    public CConsumableData(string p_strNameID, string p_strDescID, string p_strIconID,
                        int p_unCost, float p_rValue)
    {
        strNameID = p_strNameID;
        strDescID = p_strDescID;
        strIconID = p_strIconID;
        unCost = p_unCost;
        rValue = p_rValue;
    }

    /// <summary>
    /// resource id for displayed name
    /// </summary>
    public string strNameID
    {
        get;
        private set;
    }

    /// <summary>
    /// resource id for description
    /// </summary>
    public string strDescID
    {
        get;
        private set;
    }

    /// <summary>
    /// resource id for the icon/image
    /// </summary>
    public string strIconID
    {
        get;
        private set;
    }

    public int unCost
    {
        get;
        private set;
    }

    public float rValue
    {
        get;
        private set;
    }

    /// <summary>
    /// return the localized name for the name key
    /// </summary>
    public string strGetName()
    {
        return Localization.Get( strNameID );
    }

    public string strGetNameK()
    {
        // Looks up the name key with "_k" appended, which is a separate localization entry.
        return Localization.Get( strNameID + "_k" );
    }

    public string strGetDesc()
    {
        return Localization.Get( strDescID );
    }
}

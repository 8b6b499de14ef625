/// <summary>
/// Loot entry holding a read-only value of type T set at construction. The one-argument constructor
/// uses weight 1, not unique, not guaranteed, enabled.
/// </summary>
public class CLTValue<T> : CLTObject, ILTValue<T>
{
    //Declare Cached Variables
    T m_Value;

    //Declare Cache Accessors
    public T                 Value
    { 
        get { return m_Value; }
    }

    public CLTValue(T p_Value)
        : base(1, false, false, true)
    {
        m_Value = p_Value;
    }

    public CLTValue(T p_Value, double p_rProbability, bool p_fUnique = false, bool p_fGuaranteed = false, bool p_fEnabled = true)
        : base(p_rProbability, p_fUnique, p_fGuaranteed, p_fEnabled)
    {
        m_Value = p_Value;
    }
}

/// <summary>
/// Loot entry with a null value; CLTTable raises its hit event when it is drawn but never adds it
/// to the results.
/// </summary>
public class CLTNull : CLTValue<object>
{
    public CLTNull() 
        : base(null, 1, false, false, true)
    {
    }

    public CLTNull(double p_rProbability, bool p_fUnique = false, bool p_fGuaranteed = false, bool p_fEnabled = true)
        : base(null, p_rProbability, p_fUnique, p_fGuaranteed, p_fEnabled)
    {
    }
}

/// <summary>
/// A loot entry that is copied into the results instead of being added itself.
/// </summary>
public interface ILTInstanceObject : ILTObject
{
    ILTObject CreateInstance();
}

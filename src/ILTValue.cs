/// <summary>
/// A loot entry that carries a value of type T.
/// </summary>
public interface ILTValue<T> : ILTObject
{
}

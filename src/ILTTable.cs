using System.Collections.Generic;

/// <summary>
/// A loot entry that is itself a table; drawing it adds its own results.
/// </summary>
public interface ILTTable : ILTObject
{
    List<ILTObject> Results { get; }
}

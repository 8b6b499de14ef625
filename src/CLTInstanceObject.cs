/*
 * Loot entry that clones itself as a new object of its runtime type; CLTTable adds that clone to
 * results instead of the entry.
 */
using System;

public class CLTInstanceObject : CLTObject, ILTInstanceObject
{
    public CLTInstanceObject()
        :base()
    {
    }

    public virtual ILTObject CreateInstance()
    {
        return (ILTObject)Activator.CreateInstance(this.GetType());
    }
}

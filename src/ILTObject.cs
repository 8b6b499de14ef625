using System;

/// <summary>
/// Handler for the event fired after a table has calculated its results.
/// </summary>
public delegate void ResultEventHandler( object p_Sender, ResultEventArgs p_Args );

/// <summary>
/// A loot table entry: its weight, flags, owning table and the hooks fired while a table is drawn.
/// </summary>
public interface ILTObject
{
    double Probability { get; set; }
    bool Unique { get; set; }
    bool Guaranteed { get; set; }
    bool Enabled { get; set; }
    ILTTable Table { get; set; }

    void vOnPreResultEval( EventArgs p_Args );
    void vOnHit( EventArgs p_Args );
    void vOnPostResultEval( ResultEventArgs p_Args );
}

/*
 * Defines the argument type for the post-evaluation event and the base loot entry. The entry
 * stores a weight, unique, guaranteed and enabled flags, and its owning table, and raises
 * pre-evaluation, hit and post-evaluation events. CLTTable.Results reads the flags and weight to
 * build a result and calls the three raise methods while doing so.
 */
using System;
using System.Collections.Generic;

//Arguments for event that fires after calculating contents of LT object
public class ResultEventArgs : EventArgs
{
    public ResultEventArgs(List<ILTObject> p_result)
    {
        // Stores the list reference passed in, so handlers see the same list the table returns.
        Result = p_result;
    }
    public List<ILTObject> Result { get; private set; }
}

public class CLTObject : ILTObject
{
    //Declare Cached Variables
    double           m_rProbability = 1f;
    /// <summary>
    /// CLTTable.Results puts guaranteed entries into the result before any random draw. It drops a
    /// drawn unique entry from the draw pool and adds a unique entry at most once per Results call.
    /// </summary>
    bool             m_fUnique = false;
    bool             m_fGuaranteed = false;
    /// <summary>
    /// Disabled entries are skipped both as guaranteed items and in the draw pool.
    /// </summary>
    bool             m_fEnabled = true;

    /// <summary>
    /// Set by CLTTable.vAddEntry and cleared by vRemoveEntry.
    /// </summary>
    ILTTable         m_Table; //The table this belongs to.

    //Declare Cache Accessors
    public double                 Probability
    { 
        // Relative weight in the draw pool: with weights 1 and 3, the table's threshold walk picks
        // the first entry for random values below 1 out of a total of 4.
        get { return m_rProbability; }
        set { m_rProbability = value; }
    }

    public bool                 Unique
    { 
        get { return m_fUnique; }
        set { m_fUnique = value; }
    }

    public bool                 Guaranteed
    { 
        get { return m_fGuaranteed; }
        set { m_fGuaranteed = value; }
    }

    public bool                 Enabled
    { 
        get { return m_fEnabled; }
        set { m_fEnabled = value; }
    }

    public ILTTable Table
    {
        get { return m_Table; }
        set { m_Table = value; }
    }

    //Declare Public Events
    public event EventHandler               PreResultEval;
    /// <summary>
    /// Raised by CLTTable when this entry is added to a result, or when a CLTNull entry is drawn.
    /// </summary>
    public event EventHandler               Hit;
    public event ResultEventHandler         PostResultEval;

    public CLTObject()
    {
        // Same values as the field initializers.
        m_rProbability          = 1.0f;
        m_fUnique               = false;
        m_fGuaranteed           = false;
        m_fEnabled              = true;
    }

    public CLTObject(double p_rProbability, bool p_fUnique = false, bool p_fGuaranteed = false, bool p_fEnabled = true)
    {
        m_rProbability          = p_rProbability;
        m_fUnique               = p_fUnique;
        m_fGuaranteed           = p_fGuaranteed;
        m_fEnabled              = p_fEnabled;
    }

    public virtual void vOnPreResultEval(EventArgs p_Args)
    {
        // The null check makes raising with no subscribers a no-op.
        if (PreResultEval != null)
        {
            PreResultEval(this, p_Args);
        }
    }

    public virtual void vOnHit(EventArgs p_Args)
    {
        if (Hit != null)
        {
            Hit(this, p_Args);
        }
    }

    public virtual void vOnPostResultEval(ResultEventArgs p_Args)
    {
        // CLTTable calls this on each item in the finished result, all sharing one args object
        // that holds the full result list.
        if (PostResultEval != null)
        {
            PostResultEval(this, p_Args);
        }
    }
}

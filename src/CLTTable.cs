using System;
using System.Collections.Generic;
using System.Linq;

/// <summary>
/// A table is itself an entry, so it can be nested; drawing it adds its own Results.
/// </summary>
public class CLTTable : CLTObject, ILTTable
{
    //Declare Cached Variables
    int							m_nCount;
    List<ILTObject>				m_lstContents = new List<ILTObject>();
    List<ILTObject>				m_lstUnique = new List<ILTObject>();

    //Declare Cache Accessors
    public int					Count
    {
        // Total items per evaluation, guaranteed entries included.
        get { return m_nCount; }
        set { m_nCount = value; }
    }

    public List<ILTObject>		Contents
    {
        get { return m_lstContents; }
    }

    //- Returns fully calculated results
    public virtual List<ILTObject>	Results
    {
        // Every read draws afresh and fires the events again, so two reads give independent
        // results.
        get
        {
            int t_nDrawsLeft = 0;
            int t_nGuaranteed = 0;

            List<ILTObject> t_Result = new List<ILTObject>();
            // Unique tracking resets on each evaluation, so a unique entry can appear again the
            // next time.
            m_lstUnique = new List<ILTObject>();

            //Trigger all pre-eval events
            foreach (ILTObject t_Object in m_lstContents)
            {
                // Fires for every entry, disabled ones too, before any flag or weight is read.
                t_Object.vOnPreResultEval(EventArgs.Empty);
            }

            //Add all "guaranteed" items first
            foreach (ILTObject t_Object in
                m_lstContents.FindAll(e => e.Guaranteed && e.Enabled))
            {
                t_nGuaranteed++;
                vAddToResult(t_Result, t_Object);
            }

            //Calculate the number of draws to make after getting guaranteed items
            t_nDrawsLeft = m_nCount - t_nGuaranteed;

            //Filter out the "guaranteed" items and disabled items
            List<ILTObject> t_lstFiltered = m_lstContents.FindAll(e => !e.Guaranteed && e.Enabled);

            // Example: Count 5 with 2 guaranteed leaves 3 random draws. If more entries are
            // guaranteed than Count, no random draws are made and the guaranteed ones are all
            // kept.
            for (int i = 0; i < t_nDrawsLeft; i++)
            {
                //Sum total probability weighting
                double t_rTotalProbability = 0.0f;
                foreach (ILTObject t_objContent in t_lstFiltered)
                {
                    // The total is recomputed for each draw because drawn unique entries leave the
                    // pool.
                    t_rTotalProbability += t_objContent.Probability;
                }

                //Select random value of total probability
                double t_rRandom = CRandomizer.dRandomInRange(0f, t_rTotalProbability);

                //Iterates through probabilities until it reaches the threshold and selects draw
                double t_rProbability = 0.0f;
                // Weights 1, 2 and 1 give the bands [0,1), [1,3) and [3,4), so a roll of 2.5 picks
                // the second entry. With an empty pool nothing matches and the draw adds nothing.
                foreach (ILTObject t_objContent in t_lstFiltered)
                {
                    t_rProbability += t_objContent.Probability;
                    if (t_rRandom < t_rProbability)
                    {
                        //Remove from pool if item is unique
                        if (t_objContent.Unique)
                            t_lstFiltered.Remove(t_objContent);

                        //Add the draw, expanding nested loot tables
                        vAddToResult(t_Result, t_objContent);
 
                        break; //Break from foreach. Go to next i for.
                    }
                }
            }

            //Trigger all post-eval events
            ResultEventArgs t_Args = new ResultEventArgs(t_Result);
            // Fires on the result items, so for nested tables it reaches the inner items, which
            // their own table has already notified. For clones it reaches the clone, not the
            // entry.
            foreach (ILTObject t_Object in t_Result)
            {
                t_Object.vOnPostResultEval(t_Args);
            }

            return t_Result;
        }
    }

    private void vAddToResult(List<ILTObject> p_lst, ILTObject p_obj)
    {
        //Only add the result if this is the first time the unique object is found.
        if (!p_obj.Unique || !m_lstUnique.Contains(p_obj))
        {
            if (p_obj.Unique)
                m_lstUnique.Add(p_obj); //Put it in the unique reject pile.

            // CLTNull fires Hit but adds nothing.
            if (!(p_obj is CLTNull))
            {
                // A nested table adds all of its own draws, evaluated recursively; Hit does not
                // fire for the table itself.
                if (p_obj is ILTTable)
                    p_lst.AddRange(((ILTTable)p_obj).Results);
                else
                {
                    ILTObject t_Duplicate = p_obj;
                    //If the content is an instancable object, clone it and put the clone into the results.
                    if (p_obj is ILTInstanceObject)
                    {
                        // Clones let results hold separate objects, while Hit still fires on the
                        // original entry.
                        t_Duplicate = ((ILTInstanceObject)p_obj).CreateInstance();
                    }
                    p_lst.Add(t_Duplicate);

                    p_obj.vOnHit(EventArgs.Empty);
                }
            }
            else
            {
                p_obj.vOnHit(EventArgs.Empty);
            }
        }
    }

    public CLTTable()
        : base(1, false, false, true)
    {
    }

    public CLTTable(List<ILTObject> p_lstContents, int p_nCount, double p_rProbability = 1.0f, bool p_fUnique = false, bool p_fGuaranteed = false, bool p_fEnabled = true)
        : base(p_rProbability, p_fUnique, p_fGuaranteed, p_fEnabled)
    {
        // The list is kept by reference, so the caller's later changes to it change the table.
        if (p_lstContents != null)
        {
            m_lstContents = p_lstContents;
        }
        else
        {
            m_lstContents = new List<ILTObject>();
        }
        m_nCount      = p_nCount;
    }

    public virtual void	vClearContents()
    {
        m_lstContents = new List<ILTObject>();
    }
    public virtual void vAddEntry(ILTObject p_entry)
    {
        m_lstContents.Add(p_entry);
        p_entry.Table = this;
    }

    public virtual void vAddEntry(ILTObject p_entry, double p_rProbability, bool p_fUnique = false, bool p_fGuaranteed = false, bool p_fEnabled = true)
    {
        // Overwrites whatever weight and flags the entry already had.
        p_entry.Probability	= p_rProbability;
        p_entry.Unique		= p_fUnique;
        p_entry.Guaranteed	= p_fGuaranteed;
        p_entry.Enabled		= p_fEnabled;
        p_entry.Table         = this;

        m_lstContents.Add(p_entry);
    }

    public virtual void vRemoveEntry(ILTObject p_entry)
    {
        m_lstContents.Remove(p_entry);
        p_entry.Table = null;
    }

    public virtual void vRemoveEntry(int p_nIndex)
    {
        // An index past the end is ignored; a negative index throws from the list.
        if (p_nIndex < m_lstContents.Count)
        {
            ILTObject t_entry = m_lstContents[p_nIndex];
            t_entry.Table = null;
            m_lstContents.RemoveAt(p_nIndex);
        }
    }
}

/*
 * Exercises loot tables. A CLTTable draws Count results from its entries. Constructor flags mark
 * an entry as unique (third argument) or guaranteed (fourth argument). A CLTNull counts as a draw
 * but adds no object, and a nested table adds its own results. The tests read Results again after
 * changing the table to check rules for each evaluation.
 */
using System;
using System.Collections.Generic;
using Xunit;

public class LootTableTests
{
    [Fact]
    public void GuaranteedEntriesUseUpCountAndAreAllKeptPastIt( )
    {
        CLTValue<string> t_A = new CLTValue<string>( "a", 1, false, true );
        CLTValue<string> t_B = new CLTValue<string>( "b", 1, false, true );
        CLTValue<string> t_C = new CLTValue<string>( "c" );
        CLTTable t_Table = new CLTTable( new List<ILTObject> { t_A, t_B, t_C }, 3 );

        List<ILTObject> t_lstResults = t_Table.Results;
        Assert.Equal( 3, t_lstResults.Count );
        Assert.Contains( t_A, t_lstResults );
        Assert.Contains( t_B, t_lstResults );

        // Count is now 1, fewer than the two guaranteed entries. Both are still expected, and the
        // ordinary entry c is dropped.
        t_Table.Count = 1;
        Assert.Equal( new List<ILTObject> { t_A, t_B }, t_Table.Results );
    }

    [Fact]
    public void UniqueEntryAppearsAtMostOncePerEvaluation( )
    {
        CLTValue<string> t_Unique = new CLTValue<string>( "u", 1, true );
        // Count is 5 but there is one unique entry, so after it is drawn nothing may fill the
        // other four slots.
        CLTTable t_Table = new CLTTable( new List<ILTObject> { t_Unique }, 5 );

        Assert.Single( t_Table.Results );
        // A second read evaluates again and must again yield exactly one result.
        Assert.Single( t_Table.Results );
    }

    [Fact]
    public void NullEntryFiresHitAndAddsNothing( )
    {
        CLTNull t_Null = new CLTNull( 1, false, true );
        int t_nHits = 0;
        t_Null.Hit += ( sender, args ) => t_nHits++;
        CLTTable t_Table = new CLTTable( new List<ILTObject> { t_Null }, 1 );

        Assert.Empty( t_Table.Results );
        Assert.Equal( 1, t_nHits );
    }

    [Fact]
    public void NestedTableAddsItsOwnResults( )
    {
        CLTValue<int> t_One = new CLTValue<int>( 1, 1, false, true );
        CLTValue<int> t_Two = new CLTValue<int>( 2, 1, false, true );
        CLTTable t_Inner = new CLTTable( new List<ILTObject> { t_One, t_Two }, 2 );
        CLTTable t_Outer = new CLTTable( new List<ILTObject> { t_Inner }, 1 );

        Assert.Equal( new List<ILTObject> { t_One, t_Two }, t_Outer.Results );
    }

    [Fact]
    public void RemovingAnIndexPastTheEndIsIgnored( )
    {
        CLTTable t_Table = new CLTTable( );
        CLTValue<int> t_Entry = new CLTValue<int>( 7 );
        t_Table.vAddEntry( t_Entry );

        // Index 3 is past the end of a one-entry table, so the contents are expected to stay as
        // they are.
        t_Table.vRemoveEntry( 3 );
        Assert.Single( t_Table.Contents );

        t_Table.vRemoveEntry( 0 );
        Assert.Empty( t_Table.Contents );
        // Removal also clears the entry's back-reference to its table.
        Assert.Null( t_Entry.Table );
    }
}

/*
 * Unit tests, run without the host, for static helpers in CRandomizer and CTools: dice strings,
 * enum lookup by name or number, list sorting and splitting, hex colours and a counter.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

public class ToolsTests
{
    [Fact]
    public void RollFromStringAddsThenMultipliesThenRolls( )
    {
        // "2+3*4" gives 14 only if the addition is applied first, (2+3)*4; "3d1" is three
        // one-sided dice, so always 3.
        Assert.Equal( 14, CRandomizer.nRollFromString( "2+3*4" ) );
        Assert.Equal( 3, CRandomizer.nRollFromString( "3d1" ) );

        // Seeding with 42 makes the roll match a System.Random with the same seed drawing two
        // values from 1 to 6.
        CRandomizer.vManualSeed( 42 );
        System.Random t_Same = new System.Random( 42 );
        int t_nExpected = t_Same.Next( 1, 7 ) + t_Same.Next( 1, 7 );
        Assert.Equal( t_nExpected, CRandomizer.nRollFromString( "2d6" ) );
    }

    [Fact]
    public void EnumsParseWithoutSpacesAndExactCaseAndFallBackToTheDefault( )
    {
        // Spaces are removed before matching, but case must match exactly, so lowercase input
        // falls back to Nil.
        Assert.Equal( EConsumable.DoubleRainbow, CTools.ParseEnum( "Double Rainbow", EConsumable.Nil ) );
        Assert.Equal( EConsumable.Nil, CTools.ParseEnum( "doublerainbow", EConsumable.Nil ) );

        Assert.Equal( EConsumable.BasketBall, CTools.FindEnum<EConsumable>( 1 ) );
        Assert.Equal( EConsumable.Cognac, CTools.FindEnum( 7, EConsumable.Cognac ) );
    }

    [Fact]
    public void SortsReturnSortedCopiesAndUnsortKeepsTheElementsOfAnyListEvenEmpty( )
    {
        List<int> t_lstInts = new List<int> { 5, 3, 9, 1, 3 };
        Assert.Equal( new List<int> { 1, 3, 3, 5, 9 }, CTools.lstSort( t_lstInts ) );
        // The input list keeps its order, so lstSort returns a sorted copy.
        Assert.Equal( new List<int> { 5, 3, 9, 1, 3 }, t_lstInts );

        Assert.Equal( new List<double> { -1.5, 0.25, 2.0 }, CTools.lstSort( new List<double> { 2.0, -1.5, 0.25 } ) );

        List<int> t_lstShuffled = CTools.lstUnsort( t_lstInts );
        // Both lists are ordered before comparing, which checks that the same elements come back
        // whatever the shuffle.
        Assert.Equal( t_lstInts.OrderBy( n => n ), t_lstShuffled.OrderBy( n => n ) );

        Assert.Empty( CTools.lstSort( new List<int>( ) ) );
        Assert.Empty( CTools.lstSort( new List<double>( ) ) );
        Assert.Empty( CTools.lstUnsort( new List<int>( ) ) );
    }

    [Fact]
    public void ListFromStringSplitsOnSeparatorsAndDropsOneLetterEntries( )
    {
        // "c" has one letter and the blank lines are empty, so only ab, de and fg remain.
        Assert.Equal( new List<string> { "ab", "de", "fg" }, CTools.lstFromString( "ab;c|de\nfg\n\n" ) );
    }

    [Fact]
    public void HexColoursConvertBothWays( )
    {
        Color32 t_Color = CTools.clrHexToColor( "FF0010" );
        Assert.Equal( new byte[] { 255, 0, 16, 255 }, new byte[] { t_Color.r, t_Color.g, t_Color.b, t_Color.a } );
        Assert.Equal( "FF0010", CTools.strColorToHex( t_Color ) );
        // A three-digit string is not expanded, and alpha 0 is expected.
        Assert.Equal( 0, CTools.clrHexToColor( "FFF" ).a );
    }

    [Fact]
    public void EOLNumberCountsUpOnEachRead( )
    {
        int t_nFirst = CTools.EOLNumber;
        // Each read of the property returns one more than the previous read.
        Assert.Equal( t_nFirst + 1, CTools.EOLNumber );
    }
}

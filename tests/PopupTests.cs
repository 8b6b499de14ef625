/*
 * Drives the popup classes on a started host. Each Open call builds a popup, the test reads its
 * labels back by object name, and vChoose records the number the popup reports. Button n reports
 * n. The back button, escape on a cancellable popup and vForceClose all report -1. After the
 * half-second wait, the popup object is expected to be gone.
 */
using UnityEngine;
using Xunit;

public class PopupTests : HostTest
{
    /// <summary>
    /// Stays null until a popup reports, so a test can tell "no callback" apart from a cancel,
    /// which reports -1.
    /// </summary>
    private int? m_nChoice;

    public PopupTests( )
    {
        CHost.vStart( );
    }

    private void vChoose( int p_nChoice )
    {
        m_nChoice = p_nChoice;
    }

    [Fact]
    public void PopupsShowTheirTextsAndEachButtonReportsItsNumber( )
    {
        CPopupThree.Open( "Head", "Body", "One", "Two", "Three", true, vChoose );
        Assert.Equal( new[] { "Head", "Body", "One", "Two", "Three" },
                      new[] { strLabel( "HeaderLabel" ), strLabel( "BodyLabel" ), strLabel( "ButtonLabel1" ), strLabel( "ButtonLabel2" ), strLabel( "ButtonLabel3" ) } );
        vRun( "click Button3", "wait 0.5" );
        Assert.Equal( 3, m_nChoice );
        Assert.Null( tFind<CPopup>( ) );

        CPopupTwo.Open( "Two?", "", "Yes", "No", true, vChoose );
        Assert.Equal( "No", strLabel( "ButtonLabel2" ) );
        vRun( "click Button2", "wait 0.5" );
        Assert.Equal( 2, m_nChoice );

        CPopupOne.Open( "One!", "", "OK", true, vChoose );
        Assert.Equal( "One!", strLabel( "HeaderLabel" ) );
        vRun( "click Button1", "wait 0.5" );
        Assert.Equal( 1, m_nChoice );

        CPopup.Open( "Info", "Read me", true, vChoose );
        Assert.Equal( "Read me", strLabel( "BodyLabel" ) );
        vRun( "click BackButton", "wait 0.5" );
        Assert.Equal( -1, m_nChoice );
        Assert.Null( tFind<CPopup>( ) );
    }

    [Fact]
    public void BackKeyCancelsOnlyACancellablePopupAndForceCloseAlwaysCloses( )
    {
        // False in the cancellable argument hides the back button and makes escape do nothing.
        CPopupOne t_Stuck = CPopupOne.Open( "Wait", "", "OK", false, vChoose );
        Assert.False( t_Stuck.BackButton.gameObject.activeSelf );
        vRun( "key escape", "wait 0.5" );
        Assert.Null( m_nChoice );
        // Unity's bool conversion of an Object is true while the object has not been destroyed.
        Assert.True( t_Stuck );

        t_Stuck.vForceClose( );
        vRun( "wait 0.5" );
        Assert.Equal( -1, m_nChoice );
        // Uses == null rather than Assert.Null because Unity overloads == to treat a destroyed
        // object as null.
        Assert.True( t_Stuck == null );

        // Cleared so that the -1 below can only come from this popup's escape.
        m_nChoice = null;
        CPopupTwo.Open( "Leave?", "", "Yes", "No", true, vChoose );
        vRun( "key escape", "wait 0.5" );
        Assert.Equal( -1, m_nChoice );
        Assert.Null( tFind<CPopup>( ) );
    }
}

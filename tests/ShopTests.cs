/*
 * Each test opens the shop from a started host's main menu, clicks buy buttons and checks coins,
 * ownership and the equipped item in CGlobals.Profile. Buy buttons are addressed by their 1-based
 * position in the current pane, so "BuyButton 2" and btnBuy(2) both mean the second item.
 * PaneToggle2 and PaneToggle3 switch to the power-up and purchase panes.
 */
using System.IO;
using UnityEngine;
using Xunit;

/// <summary>
/// The shop on the host's prefab: missiles and power-ups for coins, in-app purchases through the
/// billing stand-in, restore, and the rating reward.
/// </summary>
public class ShopTests : HostTest
{
    public ShopTests( )
    {
        CHost.vStart( );
    }

    private static UIButton btnBuy( int p_nItem )
    {
        // Converts the 1-based item number to an index among the missile items.
        return CShop.Instance.GetComponentsInChildren<CShopItemMissile>( )[ p_nItem - 1 ].BuyButton;
    }

    [Fact]
    public void MissileIsBoughtWithCoinsEquippedWhenOwnedAndRefusedWhenTooDear( )
    {
        // With 300 coins, Taepodong8 costs 200 and leaves 100, which is too little for GolfClub.
        CGlobals.Profile.unCoins = 300;
        vRun( "click ShopButton" );
        Assert.True( CShop.fVisible );
        Assert.Equal( 0f, CMainMenuScreen.Instance.ThisWidget.alpha );

        vRun( "click BuyButton 2" );
        Assert.Equal( 100, CGlobals.Profile.unCoins );
        Assert.True( CGlobals.Profile.fMissileUnlocked( EMissileType.Taepodong8 ) );
        Assert.Equal( EMissileType.Taepodong8, CGlobals.Profile.eEquippedMissile );

        // Both the disabled state and a click on the button leave coins and ownership unchanged.
        Assert.False( btnBuy( 3 ).isEnabled );
        vRun( "click BuyButton 3" );
        Assert.False( CGlobals.Profile.fMissileHas( EMissileType.GolfClub ) );
        Assert.Equal( 100, CGlobals.Profile.unCoins );

        // Clicking an owned missile's button equips it without charging.
        vRun( "click BuyButton 1" );
        Assert.Equal( EMissileType.Taepodong3, CGlobals.Profile.eEquippedMissile );
        Assert.Equal( 100, CGlobals.Profile.unCoins );

        vRun( "click BackButton" );
        Assert.False( CShop.fVisible );
        Assert.Equal( 1f, CMainMenuScreen.Instance.ThisWidget.alpha );
        // Reloading from disk shows that the purchase and the change of equipped missile were
        // saved.
        CProfileSaver.vLoadProfileData( );
        Assert.True( CGlobals.Profile.fMissileUnlocked( EMissileType.Taepodong8 ) );
        Assert.Equal( EMissileType.Taepodong3, CGlobals.Profile.eEquippedMissile );
    }

    [Fact]
    public void PowerUpIsBoughtWithCoins( )
    {
        CGlobals.Profile.unCoins = 20;
        vRun( "click ShopButton", "click PaneToggle2" );

        vRun( "click BuyButton 1" );

        // One Cognac costs 15, so 20 coins become 5, and the count goes from its default 1 to 2,
        // shown as "X 2".
        Assert.Equal( 5, CGlobals.Profile.unCoins );
        Assert.Equal( 2, CGlobals.Profile.unConsumableCount( EConsumable.Cognac ) );
        Assert.Equal( "X 2", CShop.Instance.GetComponentsInChildren<CShopItemConsumable>( )[ 0 ].CountLabel.text );
    }

    [Fact]
    public void InAppPurchaseIsRedeemedOnlyWhenTheStoreReportsItPaid( )
    {
        vRun( "click ShopButton", "click PaneToggle3" );
        Assert.Equal( "$99.99", CShop.Instance.GetComponentsInChildren<CShopItemIAP>( )[ 6 ].CostLabel.text );

        // Without a recorded payment, the purchase grants nothing and counts no purchase.
        vRun( "click BuyButton 2" );
        Assert.Equal( 0, CGlobals.Profile.unCoins );
        Assert.Equal( 0, CGlobals.Profile.nPurchasesMade );

        // After payment is recorded for this SKU, the seventh item pays out its bundle: 50000
        // coins, both flags and 11 DoubleRainbow.
        IAP.recordPaid( "littledictator.unicornbooty" );
        vRun( "click BuyButton 7" );
        Assert.Equal( 50000, CGlobals.Profile.unCoins );
        Assert.True( CGlobals.Profile.fCoinDoubler );
        Assert.True( CGlobals.Profile.fRemoveAds );
        Assert.Equal( 11, CGlobals.Profile.unConsumableCount( EConsumable.DoubleRainbow ) );
        Assert.Equal( 1, CGlobals.Profile.nPurchasesMade );
    }

    [Fact]
    public void RestoreRedeemsPaidItemsOrSetsTheirFlagsAndLogsAnUnknownSKU( )
    {
        IAP.recordPaid( "littledictator.gophacker" );
        IAP.recordPaid( "littledictator.rocketfunding" );
        IAP.recordPaid( "littledictator.unknown" );

        // Restore is expected to set the flags for the paid SKUs, count one purchase, grant no
        // coins and log the unknown SKU as an analytics error.
        vRun( "click OptionsButton", "click RestoreButton" );

        Assert.True( CGlobals.Profile.fCoinDoubler );
        Assert.True( CGlobals.Profile.fRemoveAds );
        Assert.Equal( 1, CGlobals.Profile.nPurchasesMade );
        Assert.Equal( 0, CGlobals.Profile.unCoins );
        Assert.Contains( "[analytics] error IAP Error: vOnRestoreItem( littledictator.unknown ) -> Couldn't find IAP Data for SKU.", Output.ToString( ) );
    }

    [Fact]
    public void RatingAfterARunGrants100CoinsOnceAndTheButtonStaysHidden( )
    {
        vEnter( 1 );
        vLaunch( );
        vCrash( );
        // Back from the results returns to the main menu, where the rate button is.
        vRun( "click Back", "wait 2" );
        int t_unCoins = CGlobals.Profile.unCoins;
        vRun( "click RateButton" );
        Assert.Equal( t_unCoins + 100, CGlobals.Profile.unCoins );
        Assert.False( CMainMenuScreen.Instance.RateButton.gameObject.activeSelf );

        // Restarting checks that both the reward and the hidden button persist.
        CHost.vQuit( );
        CHost.vStart( );
        Assert.Equal( t_unCoins + 100, CGlobals.Profile.unCoins );
        Assert.False( CMainMenuScreen.Instance.RateButton.gameObject.activeSelf );
    }
}

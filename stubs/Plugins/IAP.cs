// Stand-in for Prime31's in-app billing (IAP, IAPProduct). There is no store here: a purchase is
// answered unpaid unless a test recorded its SKU as paid with recordPaid.
using System;
using System.Collections.Generic;

public class IAPProduct
{
    public string productId;
}

public static class IAP
{
    private static readonly List<string> ms_lstPaid = new List<string>( );

    public static void init( string p_strPublicKey )
    {
    }

    /// <summary>
    /// Answers a product for each Android SKU asked.
    /// </summary>
    public static void requestProductData( string[] p_aIOSProducts, string[] p_aAndroidSKUs, string[] p_aAmazonSKUs, Action<List<IAPProduct>> p_cbProducts )
    {
        List<IAPProduct> t_lstProducts = new List<IAPProduct>( );
        foreach( string t_strSKU in p_aAndroidSKUs )
            t_lstProducts.Add( new IAPProduct { productId = t_strSKU } );
        p_cbProducts( t_lstProducts );
    }

    public static void purchaseConsumableProduct( string p_strSKU, Action<bool, string> p_cbPurchased )
    {
        vPurchase( p_strSKU, p_cbPurchased );
    }

    public static void purchaseNonconsumableProduct( string p_strSKU, Action<bool, string> p_cbPurchased )
    {
        vPurchase( p_strSKU, p_cbPurchased );
    }

    private static void vPurchase( string p_strSKU, Action<bool, string> p_cbPurchased )
    {
        bool t_fPaid = ms_lstPaid.Contains( p_strSKU );
        Console.WriteLine( "[billing] purchase of " + p_strSKU + ( t_fPaid ? ": paid" : ": not paid, there is no store here" ) );
        p_cbPurchased( t_fPaid, t_fPaid ? p_strSKU : "not paid" );
    }

    /// <summary>
    /// Hands back each SKU recorded as paid.
    /// </summary>
    public static void restoreCompletedTransactions( Action<string> p_cbRestored )
    {
        foreach( string t_strSKU in ms_lstPaid.ToArray( ) )
            p_cbRestored( t_strSKU );
    }

    /// <summary>
    /// Records a SKU as paid; only a test calls this.
    /// </summary>
    public static void recordPaid( string p_strSKU )
    {
        if( !ms_lstPaid.Contains( p_strSKU ) )
            ms_lstPaid.Add( p_strSKU );
    }
}

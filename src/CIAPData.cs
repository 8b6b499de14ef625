/*
 * Describes one in-app purchase item: its localization keys, store SKU, display price and what it
 * grants. vRedeem applies those grants to CGlobals.Profile. The constructor copies in every value,
 * and the properties are read-only after that.
 */
using UnityEngine;
using System.Collections.Generic;

public class CIAPData
{
	public string strNameID { get; private set; }
	public string strDescID { get; private set; }
	public string strIconID { get; private set; }
	public string strSKU { get; private set; }
	public string strCost { get; private set; }
	
	public string strGetName() { return Localization.Get( strNameID ); }
	public string strGetNameK() { return Localization.Get( strNameID + "_k" ); }
	public string strGetDesc() { return Localization.Get( strDescID ); }
	
	public int unCurrency { get; private set; }
	public bool fDoubleCoins { get; private set; }
	public bool fBlockAds { get; private set; }
	public Dictionary < EConsumable, uint > dictConsumables { get; private set; }
	
	public bool fConsumableIAP { get; private set; }

	/// <summary>
	/// Initializes a new instance of the CIAPData class.
	/// </summary>
	public CIAPData( string p_strName, string p_strDesc, string p_strIcon, float p_rCost,
					 string p_strAndroidSKU = "", string p_strIosSKU = "", string p_strKindleSKU = "",
					 int p_unCurrency = 0, bool p_fDoubleCoins = false, bool p_fBlockAds = false,
					 Dictionary < EConsumable, uint > p_dictConsumables = null, bool p_fIsConsumable = true )
	{
		strNameID = p_strName;
		strDescID = p_strDesc;
		strIconID = p_strIcon;
		// "C2" gives a currency string with two decimals in the current culture, e.g. 0.99f
		// becomes "$0.99" under US English.
		strCost = p_rCost.ToString( "C2" );

		strSKU = p_strAndroidSKU;

		unCurrency = p_unCurrency;
		fDoubleCoins = p_fDoubleCoins;
		fBlockAds = p_fBlockAds;

		// This is a fresh copy, so it is empty rather than null when no consumables are given, and
		// later changes to the caller's dictionary do not reach this item.
		dictConsumables = new Dictionary < EConsumable, uint >( );
		if ( p_dictConsumables != null )
		{
			foreach ( EConsumable e in p_dictConsumables.Keys )
			{
				dictConsumables.Add( e, p_dictConsumables[ e ] );
			}
		}
		
		fConsumableIAP = p_fIsConsumable;
	}

	/// <summary>
	/// Redeems this item for the logged-in player.
	/// </summary>
	public void vRedeem( )
	{
		// Redeeming only adds to the profile, e.g. unCurrency 500 on 1000 coins gives 1500. The
		// doubler and ad-removal flags are only ever set to true here.
		CGlobals.Profile.nPurchasesMade++;
		
		CGlobals.Profile.unCoins += unCurrency;

		if ( fDoubleCoins )
		{
			CGlobals.Profile.fCoinDoubler = true;
		}

		if ( fBlockAds )
		{
			CGlobals.Profile.fRemoveAds = true;
		}

		if ( dictConsumables != null )
		{
			foreach ( EConsumable e in dictConsumables.Keys )
			{
				CGlobals.Profile.vIncrementConsumable( e, (int)dictConsumables[ e ] );
			}
		}
	}
}

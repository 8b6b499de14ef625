/*
 * Settings popup that stands apart from CPopup but repeats its open and close flow. Open loads the
 * prefab, vInitialize stores the callback and plays the tween, and vCancel reports -1 before
 * vDestroy plays the tween backwards and destroys the object. Its buttons restore past store
 * purchases, compose a support e-mail and open the terms, privacy and EULA pages. Restores come
 * back as SKU strings to vOnRestoreItem, which maps each one to its CIAPData and reapplies it to
 * CGlobals.Profile.
 */
using UnityEngine;

public class CPopupOptions : CBaseComponent
{
	private const string RESOURCE_NAME = "Popup/Settings";
	private const string OBJECT_NAME = "+ S";

	public UITweener Tweener;
	public AudioClip BackButtonSFX;
	
	protected Callback < int > m_cbClose;
	
	public static void vOpen( Callback < int > p_cbClosed = null )
	{
		Open( p_cbClosed );
	}

	public static CPopupOptions Open( Callback < int > p_cbClosed = null )
	{
		GameObject k_Popup = (GameObject)Instantiate( Resources.Load < GameObject >( RESOURCE_NAME ), Vector3.zero, Quaternion.identity );
		CPopupOptions k_Popup_Script = k_Popup.GetComponent < CPopupOptions >( );
		k_Popup.name = OBJECT_NAME;

		k_Popup_Script.vInitialize( p_cbClosed );

		return k_Popup_Script;
	}
	
	//====================================================================================================
	// Update() is called every frame
	//====================================================================================================
	private void Update()
	{
		// There is no cancel flag here, so Escape always closes the popup and plays the back sound
		// when one is assigned.
		if ( Input.GetKeyDown( KeyCode.Escape ) )
		{
			vCancel( );
			
			if ( BackButtonSFX )
			{
				NGUITools.PlaySound( BackButtonSFX );
			}
		}
	}
	
	//====================================================================================================
	// vDestroy() is used to handle cleaning up the popup on close.
	//====================================================================================================
	protected void vDestroy()
	{
		if ( Tweener != null )
		{
			// The destroy handler replaces the empty one from vInitialize, so destruction waits
			// for the reverse tween to finish.
			Tweener.SetOnFinished( ( ) => {
				NGUITools.Destroy( _gameobject );
			} );
			Tweener.PlayReverse( );
		}
		else
		{
			NGUITools.Destroy( _gameobject );
		}
	}
	
	//====================================================================================================
	// vInitialize() is used to set up the close callback and play the opening tween.
	//====================================================================================================
	protected void vInitialize( Callback < int > p_cbClosed )
	{
		// A null callback keeps any callback already stored.
		if ( p_cbClosed != null ) { m_cbClose = p_cbClosed; }
		
		if ( Tweener != null )
		{
			Tweener.SetOnFinished( ( ) => { } );
			Tweener.PlayForward( );
		}
	}

	//====================================================================================================
	// vOnRestorePressed() is used to handle when the restore button is clicked
	//====================================================================================================
	public void vOnRestorePressed()
	{
		// vOnRestoreItem is handed to the restore call as a callback that takes a SKU string.
		IAP.restoreCompletedTransactions( vOnRestoreItem );
		FlurryCombo.vLogEvent ( "menu_options_restorepurchases" );
	}
	
	void vOnRestoreItem( string p_strSKU )
	{
		// The SKU is matched through CIAPDataManager; when there is no match, the error branch
		// runs and nothing is granted.
		CIAPData k_OBJECT_NAME = CIAPDataManager.GetItemFromSKU( p_strSKU );

		if ( k_OBJECT_NAME != null )
		{
			// Items with fConsumableIAP set get back only their ad-removal and coin-doubler flags,
			// so currency, consumables and the purchase count are not granted again. Other items
			// run vRedeem in full, which adds all of them.
			if ( k_OBJECT_NAME.fConsumableIAP )
			{
				if ( k_OBJECT_NAME.fBlockAds )
				{
					CGlobals.Profile.fRemoveAds = true;
				}
	
				if ( k_OBJECT_NAME.fDoubleCoins )
				{
					CGlobals.Profile.fCoinDoubler = true;
				}
			}
			else
			{
				k_OBJECT_NAME.vRedeem( );
			}
		}
		else
		{
   			FlurryCombo.vLogError ( "IAP Error", "vOnRestoreItem( " + p_strSKU + " ) -> Couldn't find IAP Data for SKU.", "CPopupOptions.cs" );
			Debug.LogError( "vOnRestoreItem( " + p_strSKU + " ) -> Couldn't find IAP Data for SKU." );
		}
	}
	
	//====================================================================================================
	// vOnSupportPressed() is used to handle when the support button is clicked.
	//====================================================================================================
	public void vOnSupportPressed()
	{
		string strSubject = WWW.EscapeURL( "Help Tyrrany!" );
		// The body carries the device's unique identifier.
		string strBody = WWW.EscapeURL( "Device ID: " + SystemInfo.deviceUniqueIdentifier + "\n\n<insert help request here>" );
		string strMail = "mailto:help@gamestudio.example?subject=" + strSubject + "&body=" + strBody;

		Application.OpenURL( strMail.Replace( "+", "%20" ) );
		FlurryCombo.vLogEvent ( "menu_options_support" );
	}
	
	//====================================================================================================
	// vOnTermsPressed() is used to handle when the terms are clicked.
	//====================================================================================================
	public void vOnTermsPressed()
	{
		// Opens the page through the platform's URL handler and leaves the popup open.
		Application.OpenURL( "http://www.gamestudio.example/terms.html" );
	}
	
	//====================================================================================================
	// vOnPrivacyPressed() is used to handle when the privacy policy is clicked.
	//====================================================================================================
	public void vOnPrivacyPressed()
	{
		Application.OpenURL( "http://www.gamestudio.example/privacy.html" );
	}

	//====================================================================================================
	// vOnEulaPressed() is used to handle when the EULA is clicked.
	//====================================================================================================
	public void vOnEulaPressed()
	{
		Application.OpenURL( "http://www.gamestudio.example/eula.html" );
	}
	
	//====================================================================================================
	// vCancel() closes the popup
	//====================================================================================================
	public virtual void vCancel()
	{
		// Always reports -1 before closing; there is no cancel flag to check.
		if ( m_cbClose != null ) { m_cbClose( -1 ); }

		vDestroy();
	}
	
	//====================================================================================================
	// vForceClose() closes the popup
	//====================================================================================================
	public virtual void vForceClose()
	{
		// Same as vCancel here, so the callback also receives -1.
		vCancel( );
	}
}

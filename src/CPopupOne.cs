/*
 * Info popup with one extra button. Open loads its prefab, vInitialize fills the base labels and
 * the button text, and vButton1 reports 1 to the close callback before closing, where vCancel
 * reports -1.
 */
using UnityEngine;

public class CPopupOne : CPopup
{
	private const string RESOURCE_NAME = "Popup/One";
	private const string OBJECT_NAME = "+ P1: ";
	
	public UILabel ButtonLabel1;
	
	public static void vOpen( string p_strHeader = "", string p_strBody = "", string p_strButton = "", bool p_fCanCancel = true, Callback < int > p_cbClosed = null )
	{
		Open( p_strHeader, p_strBody, p_strButton, p_fCanCancel, p_cbClosed );
	}

	public static CPopupOne Open( string p_strHeader = "", string p_strBody = "", string p_strButton = "", bool p_fCanCancel = true, Callback < int > p_cbClosed = null )
	{
		GameObject k_Popup = (GameObject)Instantiate( Resources.Load < GameObject >( RESOURCE_NAME ), Vector3.zero, Quaternion.identity );
		CPopupOne k_Popup_Script = k_Popup.GetComponent < CPopupOne >( );
		k_Popup.name = OBJECT_NAME + p_strHeader;

		k_Popup_Script.vInitialize( p_strHeader, p_strBody, p_strButton, p_fCanCancel, p_cbClosed );

		return k_Popup_Script;
	}
	
	public void vInitialize( string p_strHeader, string p_strBody, string p_strButton1, bool p_fCanCancel, Callback < int > p_cbClosed )
	{
		// The base call gets a null callback and m_cbClose is assigned afterwards. So here a null
		// p_cbClosed does clear an earlier callback, unlike the base vInitialize.
		vInitialize( p_strHeader, p_strBody, p_fCanCancel, null );
		vSetButton1( p_strButton1 );
		m_cbClose = p_cbClosed;
	}
	
	//====================================================================================================
	// vSetButton1() is used to set the button text for button 1.
	//====================================================================================================
	public void vSetButton1( string p_strButton )
	{
		// The label is optional; without it the text is dropped.
		if ( ButtonLabel1 != null ) { ButtonLabel1.text = p_strButton; }
	}

	//====================================================================================================
	// vButton1() is called when Button 1 is clicked
	//====================================================================================================
	public void vButton1()
	{
		// Reports 1 and closes even when m_fCanCancel is false, since that flag only gates
		// cancelling.
		if ( m_cbClose != null ) { m_cbClose( 1 ); }

		vDestroy();
	}
}

/*
 * Three-button popup on top of CPopupTwo. Both static entry points load the prefab, name it after
 * the header and run vInitialize; vOpen just does not return the script. vButton3 reports 3 to the
 * close callback and closes.
 */
using UnityEngine;

public class CPopupThree : CPopupTwo
{
	private const string RESOURCE_NAME = "Popup/Three";
	private const string OBJECT_NAME = "+ P3: ";
	
	public UILabel ButtonLabel3;

	/// <summary>
	/// Repeats Open's body instead of calling it, so a change to one must be made in both.
	/// </summary>
	public static void vOpen( string p_strHeader = "", string p_strBody = "", string p_strButton1 = "", string p_strButton2 = "", string p_strButton3 = "", bool p_fCanCancel = true, Callback < int > p_cbClosed = null )
	{
		GameObject k_Popup = (GameObject)Instantiate( Resources.Load < GameObject >( RESOURCE_NAME ), Vector3.zero, Quaternion.identity );
		CPopupThree k_Popup_Script = k_Popup.GetComponent < CPopupThree >( );
		k_Popup.name = OBJECT_NAME + p_strHeader;

		k_Popup_Script.vInitialize( p_strHeader, p_strBody, p_strButton1, p_strButton2, p_strButton3, p_fCanCancel, p_cbClosed );
	}

	public static CPopupThree Open( string p_strHeader = "", string p_strBody = "", string p_strButton1 = "", string p_strButton2 = "", string p_strButton3 = "", bool p_fCanCancel = true, Callback < int > p_cbClosed = null )
	{
		GameObject k_Popup = (GameObject)Instantiate( Resources.Load < GameObject >( RESOURCE_NAME ), Vector3.zero, Quaternion.identity );
		CPopupThree k_Popup_Script = k_Popup.GetComponent < CPopupThree >( );
		k_Popup.name = OBJECT_NAME + p_strHeader;

		k_Popup_Script.vInitialize( p_strHeader, p_strBody, p_strButton1, p_strButton2, p_strButton3, p_fCanCancel, p_cbClosed );

		return k_Popup_Script;
	}
	
	protected void vInitialize( string p_strHeader, string p_strBody, string p_strButton1, string p_strButton2, string p_strButton3, bool p_fCanCancel, Callback < int > p_cbClosed )
	{
		// The first two buttons, the labels and the callback are set by CPopupTwo's overload; only
		// the third label is filled here.
		vInitialize( p_strHeader, p_strBody, p_strButton1, p_strButton2, p_fCanCancel, p_cbClosed );
		// ButtonLabel3 has no null check, unlike the optional labels in CPopup, so the prefab must
		// assign it.
		ButtonLabel3.text = p_strButton3;
	}

	//====================================================================================================
	// vButton3() is called when Button 3 is clicked
	//====================================================================================================
	public void vButton3()
	{
		// Reports 3 and closes regardless of m_fCanCancel, which only gates cancelling.
		if ( m_cbClose != null ) { m_cbClose( 3 ); }

		vDestroy();
	}
}

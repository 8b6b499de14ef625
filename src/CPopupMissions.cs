/*
 * Mission-selection popup built on CPopupTwo: Open loads its own prefab and shows the localized
 * "ui_select_mission" header.
 */
using UnityEngine;

public class CPopupMissions : CPopupTwo
{
	private const string RESOURCE_NAME = "Popup/Missions";
	private const string OBJECT_NAME = "+ M";
	
	public static void vOpen( Callback < int > p_cbClosed = null )
	{
		Open( p_cbClosed );
	}

	public static CPopupMissions Open( Callback < int > p_cbClosed = null )
	{
		GameObject k_Popup = (GameObject)Instantiate( Resources.Load < GameObject >( RESOURCE_NAME ), Vector3.zero, Quaternion.identity );
		CPopupMissions k_Popup_Script = k_Popup.GetComponent < CPopupMissions >( );
		k_Popup.name = OBJECT_NAME;

		k_Popup_Script.vInitialize( Localization.Get( "ui_select_mission" ), p_cbClosed );
		
		return k_Popup_Script;
	}

	/// <summary>
	/// Sets only the callback, the opening tween and the header. Body text, back button and
	/// m_fCanCancel are not touched, and a null callback keeps any stored one.
	/// </summary>
	protected void vInitialize( string p_strHeader, Callback < int > p_cbClosed )
	{
		if ( p_cbClosed != null ) { m_cbClose = p_cbClosed; }
		
		if ( Tweener != null )
		{
			Tweener.SetOnFinished( ( ) => { } );
			Tweener.PlayForward( );
		}
		
		if ( HeaderLabel != null ) { HeaderLabel.text = p_strHeader; }
	}
}

/*
 * Base info popup. A static Open loads the prefab from Resources, instantiates it at the origin,
 * names it after the header and calls vInitialize to fill the labels, store the close callback and
 * play the opening tween. Closing goes through vCancel, vForceClose or the Escape key. Each
 * reports -1 to the callback, then vDestroy plays the tween backwards and destroys the object when
 * it ends. Subclasses reuse m_cbClose, m_fCanCancel and vDestroy for their own buttons.
 */
using UnityEngine;

public class CPopup : CBaseComponent
{
	private const string RESOURCE_NAME = "Popup/Info";
	private const string OBJECT_NAME = "+ PI: ";

	public UITweener Tweener;
	public UILabel HeaderLabel;
	public UILabel BodyLabel;
	public UIButton BackButton;
	public AudioClip BackButtonSFX;
	
	protected bool m_fCanCancel = true;
	protected Callback < int > m_cbClose;
	
	public static void vOpen( string p_strHeader = "", string p_strBody = "", bool p_fCanCancel = true, Callback < int > p_cbClosed = null )
	{
		Open( p_strHeader, p_strBody, p_fCanCancel, p_cbClosed );
	}

	public static CPopup Open( string p_strHeader = "", string p_strBody = "", bool p_fCanCancel = true, Callback < int > p_cbClosed = null )
	{
		GameObject k_Popup = (GameObject)Instantiate( Resources.Load < GameObject >( RESOURCE_NAME ), Vector3.zero, Quaternion.identity );
		CPopup k_Popup_Script = k_Popup.GetComponent < CPopup >( );
		k_Popup.name = OBJECT_NAME + p_strHeader;

		k_Popup_Script.vInitialize( p_strHeader, p_strBody, p_fCanCancel, p_cbClosed );

		return k_Popup_Script;
	}
	
	//====================================================================================================
	// Update() is called every frame
	//====================================================================================================
	private void Update()
	{
		if ( Input.GetKeyDown( KeyCode.Escape ) )
		{
			// Escape goes through vCancel, which returns early when the popup cannot be cancelled;
			// the sound checks the same flag, so a refused cancel stays silent.
			vCancel( );
			if ( m_fCanCancel && BackButtonSFX )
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
			// The destroy handler replaces the empty one set in vInitialize just before the
			// reverse play, so the object is destroyed only after the closing animation finishes.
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
	// vInitialize() is used to set up the header, body, and background of the popup.
	//====================================================================================================
	protected void vInitialize( string p_strHeader, string p_strBody, bool p_fCanCancel, Callback < int > p_cbClosed )
	{
		if ( HeaderLabel != null ) { HeaderLabel.text = p_strHeader; }
		if ( BodyLabel != null ) { BodyLabel.text = p_strBody; }
		
		// A null callback keeps whatever callback is already stored instead of clearing it.
		if ( p_cbClosed != null ) { m_cbClose = p_cbClosed; }
		m_fCanCancel = p_fCanCancel;
		
		// BackButton has no null check, so the prefab must assign it; it is shown only when the
		// popup can be cancelled.
		BackButton.gameObject.SetActive( m_fCanCancel );
		
		if ( Tweener != null )
		{
			Tweener.SetOnFinished( ( ) => { } );
			Tweener.PlayForward( );
		}
	}

	public void vSetHeader( string p_strHeader )
	{
		if ( HeaderLabel != null ) { HeaderLabel.text = p_strHeader; }
	}

	public void vSetBody( string p_strBody )
	{
		if ( BodyLabel != null ) { BodyLabel.text = p_strBody; }
	}
	
	//====================================================================================================
	// vCancel() closes the popup if it can be cancelled
	//====================================================================================================
	public virtual void vCancel()
	{
		if ( !m_fCanCancel ) { return; }
		if ( m_cbClose != null ) { m_cbClose( -1 ); }

		vDestroy();
	}
	
	//====================================================================================================
	// vForceClose() closes the popup regardless of whether it can be cancelled
	//====================================================================================================
	public virtual void vForceClose()
	{
		// Ignores m_fCanCancel, so it also closes popups the user cannot dismiss.
		if ( m_cbClose != null ) { m_cbClose( -1 ); }

		vDestroy();
	}
}

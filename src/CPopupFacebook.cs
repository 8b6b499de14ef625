using UnityEngine;
 using System;
using Prime31;

/// <summary>
/// One prefab serves both the login settings view and the post composer; an empty post text selects
/// settings.
/// </summary>
public class CPopupFacebook : CPopup
{
	private const string RESOURCE_NAME = "Popup/Facebook";
	private const string OBJECT_NAME = "+ F: ";
	
	public UITexture ProfileTexture;
	
	public UIWidget WidgetSettings;
	public UILabel SettingsHeaderLabel;
	public UILabel SettingsBodyLabel;
	public UIButton ButtonConnect;
	
	public UIWidget WidgetPost;
	public UIInput InputPost;
	public UIButton ButtonPost;
	
	//Post-specific stuff
	private bool m_fSettings = false;
	private string m_strPost = string.Empty;
	
	//Cached facebook stuff so we don't have to reload it every time
	static private Texture2D ms_ProfilePicture = null;
	/// <summary>
	/// Static so the profile and picture survive between popups and need not be fetched again;
	/// cleared on logout.
	/// </summary>
	private static FacebookMeResult ms_MeResult = null;
	
	public static void vOpenSettings()
	{
		GameObject k_Popup = (GameObject)Instantiate( Resources.Load < GameObject >( RESOURCE_NAME ), Vector3.zero, Quaternion.identity );
		CPopupFacebook k_Popup_Script = k_Popup.GetComponent < CPopupFacebook >( );
		k_Popup.name = OBJECT_NAME;

		k_Popup_Script.vInitialize( null );
	}
	
	public static void vOpenPost( string p_strPost )
	{
		GameObject k_Popup = (GameObject)Instantiate( Resources.Load < GameObject >( RESOURCE_NAME ), Vector3.zero, Quaternion.identity );
		CPopupFacebook k_Popup_Script = k_Popup.GetComponent < CPopupFacebook >( );
		k_Popup.name = OBJECT_NAME;

		k_Popup_Script.vInitialize( p_strPost );
	}
	
	//====================================================================================================
	// Start() is called when this object is instantiated.
	//====================================================================================================
	private void Start()
	{
	    // Subscribing to static events requires the matching removal in OnDestroy, or destroyed
	    // popups keep receiving callbacks.
	    FacebookManager.preLoginSucceededEvent += vOnLoginSuccess;
	    FacebookManager.loginFailedEvent += vOnLoginFailure;

        // check for an active session
        if ( FacebookCombo.isSessionValid( ) )
		{
			// Fetch only what is not cached: profile first, and the picture follows from vOnGetMe.
			if ( ms_MeResult == null )
			{
				Facebook.instance.getMe( vOnGetMe );
			}
			else if ( ms_ProfilePicture == null )
			{
				Facebook.instance.fetchProfileImageForUserId( ms_MeResult.id, vOnGetProfilePicture );
			}
		}
	}
	
	//====================================================================================================
	// OnDestroy() is called when this object is destroyed.
	//====================================================================================================
	private void OnDestroy()
	{
	    FacebookManager.preLoginSucceededEvent -= vOnLoginSuccess;
	    FacebookManager.loginFailedEvent -= vOnLoginFailure;
	}

	//====================================================================================================
	// vInitialize() is used to handle initializing the popup.
	//====================================================================================================
	public void vInitialize( string p_strPost )
	{
		// Always cancellable, with no callback at the base level.
		vInitialize( null, null, true, null );

		m_fSettings = string.IsNullOrEmpty( p_strPost );
		m_strPost = p_strPost;

		// Without a session a post request falls back to the settings view so the user can log in
		// first.
		if ( m_fSettings || !FacebookCombo.isSessionValid( ) )
		{
			vSetupSettings( );
		}
		else
		{
			vSetupPost( );
			// Posting needs publish_actions; a reauthorization is requested when the session lacks
			// it.
			if ( !FacebookCombo.getSessionPermissions( ).Contains( "publish_actions" ) )
			{
				FacebookCombo.reauthorizeWithPublishPermissions( new string[] { "publish_actions" }, FacebookSessionDefaultAudience.Friends );
			}
		}
	}
	
	//====================================================================================================
	// vSetupSettings() is used to handle showing information appropriate to the settings
	//====================================================================================================
	private void vSetupSettings()
	{
		WidgetSettings.alpha = 1.0f;
		WidgetPost.alpha = 0.0f;

		ProfileTexture.mainTexture = ms_ProfilePicture;
		ProfileTexture.enabled = ms_ProfilePicture != null;

		if ( FacebookCombo.isSessionValid( ) )
		{
			SettingsHeaderLabel.text = "Connected";
			SettingsBodyLabel.text = "Logged in as " + ( ms_MeResult != null ? ms_MeResult.name : string.Empty );
		}
		else
		{
			SettingsHeaderLabel.text = "Not Connected";
			SettingsBodyLabel.text = "Press connect to login to Facebook.";
		}
	}
	
	//====================================================================================================
	// vSetupPost() is used to prepare for a post message
	//====================================================================================================
	private void vSetupPost()
	{
		WidgetSettings.alpha = 0.0f;
		WidgetPost.alpha = 1.0f;

		ProfileTexture.mainTexture = ms_ProfilePicture;
		ProfileTexture.enabled = ms_ProfilePicture != null;
		
		InputPost.value = m_strPost;
	}
	

	//====================================================================================================
	// vOnLoginPressed() is used to handle when the login button is clicked
	//====================================================================================================
	public void vOnLoginPressed()
	{
		if ( FacebookCombo.isSessionValid( ) )
		{
			// Logging out clears the cache so the next account does not show the previous user's
			// name or picture.
			ms_MeResult = null;
			ms_ProfilePicture = null;
			FacebookCombo.logout();
			
			vSetupSettings( );
		}
		else
		{
			// This text is interim; vSetupSettings overwrites it after login succeeds or fails.
			SettingsHeaderLabel.text = "Contacting Facebook";
			SettingsBodyLabel.text = "Attempting to connect to Facebook for authentication.";

			FacebookCombo.login( );
			FlurryCombo.vLogEvent ( "menu_facebook_login" );
		}
	}
	
	//====================================================================================================
	// vOnPostPressed() is used to handle when the send button
	//====================================================================================================
	public void vOnPostPressed()
	{
		Facebook.instance.postMessage( InputPost.value, vOnPost );
		FlurryCombo.vLogEvent ( "menu_facebook_post" );
	}
	
	//====================================================================================================
	// vOnPostChanged() is used to handle when the post text changed
	//====================================================================================================
	public void vOnPostChanged()
	{
		int unLength = UIInput.current.value.Length;
		// Posting is allowed only for text of 4 characters or more.
		ButtonPost.isEnabled = unLength > 3;
	}
	
	//====================================================================================================
	// vOnLoginSuccess() is used to handle successful login callback
	//====================================================================================================
	void vOnLoginSuccess()
	{
        Facebook.instance.getMe( vOnGetMe );
		// A post opened before login asks for publish_actions now, as vInitialize does with a session.
		if ( !m_fSettings && !FacebookCombo.getSessionPermissions( ).Contains( "publish_actions" ) )
		{
			FacebookCombo.reauthorizeWithPublishPermissions( new string[] { "publish_actions" }, FacebookSessionDefaultAudience.Friends );
		}
		// Runs on preLoginSucceededEvent, so the achievement unlocks on every successful login
		// while this popup is open.
		CGlobals.Profile.vUnlockAchievement( EAchievement.ConnectFacebook );
		FlurryCombo.vLogEvent( "social_facebook_loggedin" );
	}
	
	//====================================================================================================
	// vOnLoginFailure() handles failed login callback
	//====================================================================================================
	private void vOnLoginFailure( P31Error p_Error )
	{
		// These labels are overwritten by vSetupSettings on the next line, which sets "Not
		// Connected" when no session is valid.
		SettingsHeaderLabel.text = "Login Error";
		SettingsBodyLabel.text = p_Error.message;
		vSetupSettings( );
		
		FlurryCombo.vLogError ( "Facebook Error", "vOnLoginFailure: " + p_Error.message, "CPopupFacebook.cs" );
	}
	
	//====================================================================================================
	// vOnGetMe() handles me callback
	//====================================================================================================
	void vOnGetMe( string p_strMessage, FacebookMeResult p_MeResult )
	{
		Debug.Log( "vOnGetMe( ) -> " + p_strMessage );

		// A null result is cached too, so the next Start fetches it again.
		ms_MeResult = p_MeResult;
		if ( ms_MeResult == null )
		{
			FlurryCombo.vLogError( "Facebook Error", "vOnGetMe( ) -> " + p_strMessage, "CPopupFacebook.cs" );
		}
		
		if ( ms_ProfilePicture == null && ms_MeResult != null )
		{
			Facebook.instance.fetchProfileImageForUserId( ms_MeResult.id, vOnGetProfilePicture );
		}
		
		// A popup closed before the answer came has no views left to redraw.
		if ( this == null ) { return; }
		// Redraws whichever view is active so the fetched name appears.
		if ( m_fSettings ) { vSetupSettings( ); }
		else { vSetupPost( ); }
	}
	
	//====================================================================================================
	// vOnGetProfilePicture() is used to handle setting the profile picture once it is recieved.
	//====================================================================================================
	void vOnGetProfilePicture( Texture2D p_texPicture )
	{
		// A null picture is cached as null, so the next Start retries the fetch.
		ms_ProfilePicture = p_texPicture;

		if ( p_texPicture == null )
		{
			FlurryCombo.vLogError( "Facebook Error", "vOnGetProfilePicture( ) -> p_texPicture == NULL", "CPopupFacebook.cs" );
		}

		if ( this == null ) { return; }
		ProfileTexture.mainTexture = p_texPicture;
		ProfileTexture.enabled = p_texPicture != null;
	}
	
	//====================================================================================================
	// vOnPost() is used to handle a post message callback
	//====================================================================================================
	void vOnPost( string p_strMsg, object p_Object )
	{
		Debug.Log( "vOnPost( ) -> " + p_strMsg + " : " + p_Object );

		// Only a post that came back with a result counts; the popup closes either way.
		if ( p_Object != null )
		{
			CGlobals.Profile.vUnlockAchievement( EAchievement.PostFacebook );
			FlurryCombo.vLogEvent( "social_facebook_posted" );
		}
		
		vCancel( );
	}
}

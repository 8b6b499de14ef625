/*
 * Loads, saves and deletes the player profile in CGlobals.Profile as one file in
 * Application.persistentDataPath. Saving writes the profile's ToString output through
 * CByteStreamWriter. Loading reads it back with CByteStreamReader and parses it as JSON, so the
 * writer, reader and profile format must stay in step. Each method reports success through an
 * optional callback.
 */
using UnityEngine;
using System.IO;
using System.Security.Cryptography;

/// <summary>
/// Abstract with only static members, so it is used without instances.
/// </summary>
public abstract class CProfileSaver
{
	private static string FileName { get { return "Lil-Dic.sav"; } }
	
	/// <summary>
	/// Loads the profile data from the current user.
	/// </summary>
	public static void vLoadProfileData( Callback < bool > p_cbLoaded = null )
	{
		if ( !File.Exists( Application.persistentDataPath + "/" + FileName ) )
		{
			Debug.LogWarning( "vLoadProfileData( ) -> No save data could be found on device." );
			// Every failed load still leaves a fresh CProfileInfo in CGlobals.Profile, so callers
			// can use the profile whether the callback gets true or false.
			CGlobals.Profile = new CProfileInfo( );
			
			if ( p_cbLoaded != null ) { p_cbLoaded( false ); }
			return;
		}
		
		FileStream k_FileStream = File.OpenRead( Application.persistentDataPath + "/" + FileName );
		
		if ( !k_FileStream.CanRead )
		{
			FlurryCombo.vLogError ( "File Error", "vLoadProfileData( ) -> Save file cannot be read.", "CProfileSaver.cs" );
			Debug.LogWarning( "vLoadProfileData( ) -> Save file cannot be read." );
			CGlobals.Profile = new CProfileInfo( );
			if ( p_cbLoaded != null ) { p_cbLoaded( false ); }
			return;
		}
		
		// The whole file is read into one array sized from the stream length before parsing.
		byte[ ] k_aData = new byte[ k_FileStream.Length ];
		k_FileStream.Read( k_aData, 0, k_aData.Length );
		k_FileStream.Close( );
		
		CByteStreamReader k_Stream = new CByteStreamReader( k_aData );
		// A corrupt or truncated file is handled like an unreadable one.
		try
		{
			CGlobals.Profile = new CProfileInfo( new JSONObject( k_Stream.strRead( ), false ) );
		}
		catch ( System.Exception k_Exception )
		{
			FlurryCombo.vLogError ( "File Error", "vLoadProfileData( ) -> Save file is corrupt: " + k_Exception.Message, "CProfileSaver.cs" );
			Debug.LogWarning( "vLoadProfileData( ) -> Save file is corrupt." );
			CGlobals.Profile = new CProfileInfo( );
			if ( p_cbLoaded != null ) { p_cbLoaded( false ); }
			return;
		}
		
		// On success the callback runs before the log line, which prints the loaded profile as
		// formatted JSON.
		if ( p_cbLoaded != null ) { p_cbLoaded( true ); }
		Debug.Log( "vLoadProfileData( ) -> Successfully loaded profile data for " + CGlobals.Profile.strName + " from file " + FileName + "\n" + CGlobals.Profile.ToJSON( ).ToString( true ) );
	}
	
	/// <summary>
	/// Saves the profile data for the current user.
	/// </summary>
	public static void vSaveProfileData( Callback < bool > p_cbSaved = null )
	{
		if ( CGlobals.Profile == null )
		{
			FlurryCombo.vLogError ( "File Error", "vSaveProfileData( ) -> No profile to save.", "CProfileSaver.cs" );
			Debug.LogWarning( "vSaveProfileData( ) -> No profile to save." );
			
			if ( p_cbSaved != null ) { p_cbSaved( false ); }
			return;
		}
		
		// File.Create truncates an existing save, so the new data replaces the old rather than
		// being appended.
		FileStream k_FileStream = File.Create( Application.persistentDataPath + "/" + FileName );
		
		CByteStreamWriter k_Stream = new CByteStreamWriter( );
		k_Stream.vWriteStr( CGlobals.Profile.ToString( ) );
		k_FileStream.Write( k_Stream.ToArray( ), 0, k_Stream.nArrayLength( ) );
		k_FileStream.Close( );
		if ( p_cbSaved != null ) { p_cbSaved( true ); }
		Debug.Log( "vSaveProfileData( ) -> Successfully saved profile data for " + CGlobals.Profile.strName + " to file " + FileName );
	}
	
	/// <summary>
	/// Deletes the saved profile data, if any.
	/// </summary>
	public static void vDeleteProfileData( Callback < bool > p_cbDeleted = null )
	{
		// The in-memory profile is reset before the file check, so even a false result leaves a
		// fresh profile.
		CGlobals.Profile = new CProfileInfo( );
		
		if ( !File.Exists( Application.persistentDataPath + "/" + FileName ) )
		{
			FlurryCombo.vLogError ( "File Error", "vDeleteProfileData( ) -> No profile to delete.", "CProfileSaver.cs" );
			Debug.LogWarning( "vDeleteProfileData( ) -> No profile to delete." );
			
			if ( p_cbDeleted != null ) { p_cbDeleted( false ); }
			return;
		}
		
		File.Delete( Application.persistentDataPath + "/" + FileName );
		if ( p_cbDeleted != null ) { p_cbDeleted( true ); }

		// PlayerPrefs are wiped only when a save file existed, and only after the callback runs,
		// so the callback still sees the old preferences.
		PlayerPrefs.DeleteAll( );
		Debug.Log( "vDeleteProfileData( ) -> Successfully deleted profile data from file " + FileName );
	}
}

/*
 * Generic singleton base: Instance caches the first T found in the scene, and Awake keeps one copy
 * across scene loads and removes later duplicates.
 */
using UnityEngine;

class CSingletonComponent {}

public abstract class CSingletonComponent<T>:CBaseComponent where T : MonoBehaviour
{
	protected static T			_Instance;

	public static T Instance
	{
		get
		{
			if( CSingletonComponent<T>._Instance )
				return CSingletonComponent<T>._Instance;

			CSingletonComponent<T>._Instance = FindObjectOfType( typeof( T ) ) as T;

			if( CSingletonComponent<T>._Instance )
				return CSingletonComponent<T>._Instance;
			else if( ms_fAwake == false )
				Debug.LogError( "ERROR->Instance called too early!" );
			else
				Debug.LogError( "ERROR->No instance of " + typeof( T ) + " could be found!" );

			return null;
		}
	}
	
	protected virtual void Awake()
	{
		// An Instance read from another Awake may already hold this very object.
		if( CSingletonComponent<T>._Instance != null && CSingletonComponent<T>._Instance != this )
			Destroy( this ) ;
		else
		{
			DontDestroyOnLoad( this );
			CSingletonComponent<T>._Instance = GetComponent<T>();

			ms_fAwake = true;
		}
	}

	/// <summary>
	/// Static members of a generic class are separate for each T, so every singleton type has its
	/// own flag.
	/// </summary>
	private static bool	ms_fAwake	= false;
}

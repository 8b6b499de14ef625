/*
 * Pools GameObjects by name so that spawning can reuse parked instances instead of creating new
 * ones, and destroying can park them instead of removing them. Start registers one pool per
 * configured prefab, and vDestroy creates further pools on the fly for unconfigured objects when
 * CanPoolUnknowns is set. Every spawn and despawn path runs the object's name through strPoolName,
 * so a clone and its prefab map to the same dictionary key. Parked instances are inactive children
 * of a per-pool root under the manager, and goInstantiate unparents, resets and reactivates them.
 */
using UnityEngine;
using System.Collections.Generic;

public class CPoolManager : CSingletonComponent<CPoolManager>
{
	[System.Serializable]
	public class CPooledObject
	{
		public GameObject	Prefab;
		public int			MaxCount	= 5;
	}

	/// <summary>
	/// Bookkeeping for one pool: Root is the parent that parked instances sit under, and Max caps
	/// how many are kept, since vDestroy destroys any instance beyond it.
	/// </summary>
	private class CPoolEntry
	{
		public readonly Transform			Root;
		public readonly List<GameObject>	Pool;
		public readonly int					Max		= 5;

		public CPoolEntry (Transform p_Root, int p_nMax = 5)
		{
			Root = p_Root;
			Pool = new List<GameObject>( p_nMax );
			Max = p_nMax;
		}
	}


	public bool					CanPoolUnknowns		= true;
	public int					MaxUnknownPool		= 5;
	public List<CPooledObject>	PooledObjects		= new List<CPooledObject>();

	/// <summary>
	/// Keys are either configured prefab names added by Start, or normalised names of unknown
	/// objects added by vDestroy; Start replaces the whole dictionary.
	/// </summary>
	private static Dictionary<string, CPoolEntry>	ms_dictEntries	= new Dictionary<string, CPoolEntry> ();


	public static GameObject goInstantiate( GameObject p_Prefab )
	{
		if( p_Prefab == null )
			return null;
		
		string strObject = strPoolName( p_Prefab.name );

		// A pooled prefab with an instance waiting goes through the name overload to take it; with
		// its pool empty the prefab itself is copied, as it may be in neither PooledObjects nor
		// Resources.
		if( fIsPooled( strObject ) == true && nPooledCount( strObject ) > 0 )
			return goInstantiate( p_Prefab.name );
		
		return (GameObject)Instantiate( p_Prefab );
	}

	public static GameObject goInstantiate( GameObject p_Prefab, Vector3 p_v3Position, Quaternion p_Rotation )
	{
		if( p_Prefab == null )
			return null;
		
		GameObject Instance = goInstantiate( p_Prefab );
		Instance.transform.position	= p_v3Position;
		Instance.transform.rotation	= p_Rotation;
		
		return Instance;
	}

	/// <summary>
	/// Takes a parked instance when one exists; otherwise it creates a new copy from a configured
	/// prefab or from Resources; all three paths then share the reset steps at the end.
	/// </summary>
	public static GameObject goInstantiate( string p_strObject )
	{
		if( string.IsNullOrEmpty( p_strObject ) == true )
			return null;

		GameObject Instance;
		string			strObject	= p_strObject;
		string			strName		= strPoolName( p_strObject );
		
		if( fIsPooled( strName ) == false )
		{
			// Resources gets the raw path while the instance is later named with the pool name, so
			// loading "FX/Spark" yields an object called "FX+Spark", which is the key vDestroy
			// will use for it.
			GameObject Prefab	= Resources.Load( p_strObject ) as GameObject;
			
			if( Prefab )
				Instance		= (GameObject)Instantiate( Prefab );
			else
				return null;
		}
		else if( nPooledCount( strName ) > 0 )
		{
			// The oldest parked instance is taken first, since vDestroy appends to the end of the
			// list.
			Instance					= ms_dictEntries[strName].Pool[0];
			ms_dictEntries[strName].Pool.RemoveAt( 0 );
		}
		else
		{
			// The unnormalised string is passed, so goGetPrefab can match a configured prefab name
			// or load a Resources path.
			GameObject Prefab	= CPoolManager.Instance.goGetPrefab( strObject );
			
			if( Prefab )
				Instance		= (GameObject)Instantiate( Prefab );
			else
			{
				Debug.LogWarning( "[CPoolManager] Instantiate( " + p_strObject + " ) --> Couldn't find Prefab for " + strObject );
				return null;
			}
		}
		
		// Renaming drops any "(Clone)" suffix so vDestroy finds the right key; clearing the parent
		// and position undoes the parking done by vDestroy.
		Instance.name = strName;
		Instance.transform.parent	= null;
		Instance.transform.position	= Vector3.zero;
		Instance.SetActive( true );

		return Instance;
	}

	public static GameObject goInstantiate( string p_strObject, Vector3 p_v3Position )
	{
		if( string.IsNullOrEmpty( p_strObject ) == true )
			return null;
		
		GameObject Instance = goInstantiate( p_strObject );
		Instance.transform.position	= p_v3Position;
		
		return Instance;
	}

	public static GameObject goInstantiate( string p_strObject, Transform p_Parent )
	{
		if( string.IsNullOrEmpty( p_strObject ) == true )
			return null;
		
		GameObject Instance = goInstantiate( p_strObject );
		Instance.transform.parent = p_Parent;
		
		return Instance;
	}

	public static GameObject goInstantiate( string p_strObject, Transform p_Parent, Vector3 p_v3Position )
	{
		if( string.IsNullOrEmpty( p_strObject ) == true )
			return null;

		// Position is set after parenting, so it is a world position rather than one relative to
		// the parent.
		GameObject Instance = goInstantiate( p_strObject, p_Parent );
		Instance.transform.position = p_v3Position;
		
		return Instance;
	}

	public static GameObject goInstantiate( string p_strObject, Transform p_Parent, Vector3 p_v3Position, Vector3 p_v3Scale )
	{
		if( string.IsNullOrEmpty( p_strObject ) == true )
			return null;

		GameObject Instance = goInstantiate( p_strObject, p_Parent, p_v3Position );
		Instance.transform.localScale = p_v3Scale;
		
		return Instance;
	}


	public static void vDestroy( GameObject p_Object )
	{
		if( p_Object == null )
			return;

		// Deactivation comes first so the object disappears at once even on the Destroy paths,
		// where Unity only removes it at the end of the frame.
		p_Object.SetActive( false );

		string strObject	= strPoolName( p_Object.name );
		
		if( fIsPooled( strObject ) == true )
		{
			// When the pool is full, for example 5 of 5 parked, the extra instance is destroyed
			// rather than kept.
			if( ms_dictEntries[strObject].Pool.Count < ms_dictEntries[strObject].Max )
			{
				p_Object.transform.parent		= ms_dictEntries[strObject].Root;
				p_Object.transform.localPosition= Vector3.zero;
				p_Object.SetActive( false );

				ms_dictEntries[strObject].Pool.Add( p_Object );
			}
			else
				Destroy( p_Object );
		}
		else if( fCanPool( strObject ) == true )
		{
			// The "+" prefix marks roots created on the fly, while Start uses "-" for configured
			// pools.
			GameObject Parent			= new GameObject( "+" + strObject + " Pool" );
			Parent.transform.parent			= CPoolManager.Instance._transform;
			Parent.transform.localPosition	= Vector3.zero;
			
			ms_dictEntries.Add( strObject, new CPoolEntry( Parent.transform, CPoolManager.Instance.MaxUnknownPool) );
			// The pool now exists and is empty, so this second call takes the pooled branch and
			// parks the object.
			vDestroy( p_Object );
		}
		else
			Destroy( p_Object );
	}
	
	public static void vDestroy( Component p_Component )
	{
		if( p_Component == null )
			return;

		vDestroy( p_Component.gameObject );
	}

	private static bool fIsPooled( string p_strObject )
	{
		return ms_dictEntries.ContainsKey( strPoolName( p_strObject ) );
	}
	private static bool fIsPooled( GameObject p_Object )
	{
		return fIsPooled( p_Object.name );
	}
	
	/// <summary>
	/// Called only after fIsPooled has failed, so in that path it returns true only when
	/// CanPoolUnknowns is set.
	/// </summary>
	private static bool fCanPool( string p_strObject )
	{
		if( CPoolManager.Instance.CanPoolUnknowns == true )
			return true;
		
		return ms_dictEntries.ContainsKey( strPoolName( p_strObject ) );
	}
	private static bool fCanPool( GameObject p_Object )
	{
		return fCanPool( p_Object.name );
	}

	/// <summary>
	/// Strips repeated suffixes and replaces path separators, so "FX/Spark(Clone)(Clone)" becomes
	/// "FX+Spark" and "A\B" becomes "A-B".
	/// </summary>
	private static string strPoolName( string p_strObject )
	{
		while( p_strObject.Contains( "(Clone)" ) == true )
			p_strObject = p_strObject.Remove( p_strObject.Length - "(Clone)".Length );

		p_strObject	= p_strObject.Replace('/', '+').Replace('\\', '-');
		
		return p_strObject;
	}
	private static string strPoolName( GameObject p_Object )
	{
		return strPoolName( p_Object.name );
	}
	
	private static int nPooledCount( string p_strObject )
	{
		string strObject	= strPoolName( p_strObject );

		if( fIsPooled( strObject ) == true )
			return ms_dictEntries[strObject].Pool.Count;
		
		return 0;
	}
	private static int nPooledCount( GameObject p_Object )
	{
		return nPooledCount( p_Object.name );
	}

	private void Start()
	{
		ms_dictEntries	= new Dictionary<string, CPoolEntry>();

		foreach( CPooledObject PooledObject in PooledObjects )
		{
			if( PooledObject.Prefab == null )
				continue;

			GameObject Parent		= new GameObject( "-" + PooledObject.Prefab.name + " Pool" );
			Parent.transform.parent			= _transform;
			Parent.transform.localPosition	= Vector3.zero;

			// Keyed by the prefab's own name, which is the name goInstantiate gives its instances
			// after stripping "(Clone)".
			ms_dictEntries.Add( PooledObject.Prefab.name, new CPoolEntry( Parent.transform, PooledObject.MaxCount) );
		}
	}

	private GameObject goGetPrefab( string p_strName )
	{
		foreach( CPooledObject PooledObject in PooledObjects )
		{
			if( PooledObject == null || PooledObject.Prefab == null )
				continue;

			if( PooledObject.Prefab.name == p_strName )
				return PooledObject.Prefab;
		}

		// Prefabs that are not configured fall back to a Resources path, and the result is null
		// when no such prefab exists.
		return Resources.Load( p_strName ) as GameObject;
	}
}

// Stand-in for the Unity player around the scripts: the scene list, the messages it sends by name,
// the frame loop, coroutines, Instantiate's copy, scene loads and prefab resources. The host drives
// it through the public calls below.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.CompilerServices;

namespace UnityEngine
{
    public static class EngineHost
    {
        internal static readonly List<GameObject> ms_lstObjects = new List<GameObject>( );
        internal static readonly HashSet<KeyCode> ms_setKeysDown = new HashSet<KeyCode>( );
        internal static bool ms_fBuildingPrefab;

        private static readonly List<string> ms_lstSceneNames = new List<string>( );
        private static readonly Dictionary<string, Action> ms_dictScenes = new Dictionary<string, Action>( );
        private static readonly Dictionary<string, Object> ms_dictPrefabs = new Dictionary<string, Object>( );
        private static readonly List<Object> ms_lstToDestroy = new List<Object>( );
        private static readonly List<Coroutine> ms_lstCoroutines = new List<Coroutine>( );
        private static readonly List<GameObject> ms_lstBuilt = new List<GameObject>( );
        private static readonly List<Action> ms_lstInput = new List<Action>( );
        private static readonly Dictionary<(Type, string, int), MethodInfo> ms_dictMethods = new Dictionary<(Type, string, int), MethodInfo>( );
        private static int ms_nDeferred;
        private static bool ms_fBuildingScene;
        private static bool ms_fLevelLoaded;
        private static string ms_strPendingLevel;
        private static int ms_nFrame;

        /// <summary>
        /// Set by Application.Quit; the host ends its loop when it sees it.
        /// </summary>
        public static bool fQuit { get; internal set; }

        /// <summary>
        /// Every object in the scene, in the order they were created.
        /// </summary>
        public static IReadOnlyList<GameObject> lstObjects { get { return ms_lstObjects; } }

        ///////////////////////
        // Scenes and prefabs //
        ///////////////////////

        /// <summary>
        /// Registers the code that builds a scene; scenes are numbered in the order registered.
        /// </summary>
        public static void vRegisterScene( string p_strScene, Action p_Build )
        {
            ms_lstSceneNames.Add( p_strScene );
            ms_dictScenes[ p_strScene ] = p_Build;
        }

        /// <summary>
        /// Builds a prefab: a template outside the scene that gets no messages, which
        /// Resources.Load returns under its path.
        /// </summary>
        public static GameObject goRegisterPrefab( string p_strPath, Func<GameObject> p_Build )
        {
            bool t_fWasBuilding = ms_fBuildingPrefab;
            ms_fBuildingPrefab = true;
            try
            {
                GameObject t_Prefab = p_Build( );
                ms_dictPrefabs[ p_strPath ] = t_Prefab;
                return t_Prefab;
            }
            finally
            {
                ms_fBuildingPrefab = t_fWasBuilding;
            }
        }

        internal static Object objLoadResource( string p_strPath )
        {
            Object t_Prefab;
            return ms_dictPrefabs.TryGetValue( p_strPath, out t_Prefab ) ? t_Prefab : null;
        }

        internal static void vRequestLevel( string p_strScene )
        {
            ms_strPendingLevel = p_strScene;
        }

        /// <summary>
        /// Loads a scene now: every root object not kept by DontDestroyOnLoad is destroyed, the
        /// scene is built, its objects are woken, and OnLevelWasLoaded follows every load but the
        /// first.
        /// </summary>
        public static void vLoadLevel( string p_strScene )
        {
            Action t_Build;
            if( !ms_dictScenes.TryGetValue( p_strScene, out t_Build ) )
            {
                Debug.LogError( "Scene '" + p_strScene + "' couldn't be loaded: it is not registered" );
                return;
            }

            foreach( GameObject t_Object in ms_lstObjects.ToArray( ) )
            {
                if( t_Object.transform.parent == null && !t_Object.m_fKept )
                    vDestroyNow( t_Object );
            }

            ms_lstBuilt.Clear( );
            ms_fBuildingScene = true;
            ms_nDeferred++;
            try
            {
                t_Build( );
            }
            finally
            {
                ms_nDeferred--;
                ms_fBuildingScene = false;
            }
            foreach( GameObject t_Object in ms_lstBuilt.ToArray( ) )
                vRefreshObject( t_Object );

            if( ms_fLevelLoaded )
                vSendToAll( "OnLevelWasLoaded", ms_lstSceneNames.IndexOf( p_strScene ) );
            ms_fLevelLoaded = true;
        }

        /// <summary>
        /// Destroys every object at once and forgets the scenes, prefabs, time and input.
        /// </summary>
        public static void vReset( )
        {
            foreach( GameObject t_Object in ms_lstObjects.ToArray( ) )
            {
                if( t_Object.transform.parent == null )
                    vDestroyNow( t_Object );
            }
            ms_lstObjects.Clear( );
            ms_lstToDestroy.Clear( );
            ms_lstCoroutines.Clear( );
            ms_lstInput.Clear( );
            ms_setKeysDown.Clear( );
            ms_lstSceneNames.Clear( );
            ms_dictScenes.Clear( );
            ms_dictPrefabs.Clear( );
            ms_strPendingLevel = null;
            ms_fLevelLoaded = false;
            fQuit = false;
            Time.vReset( );
        }

        ////////////////
        // Frame loop //
        ////////////////

        /// <summary>
        /// Runs one frame of the given length: physics, Start, the input handed in since the last
        /// frame and Start for what it made, Update, coroutines, LateUpdate, then the destroys and
        /// the scene load asked for during the frame.
        /// </summary>
        public static void vRunFrame( float p_rSeconds )
        {
            ms_nFrame++;
            Time.vAdvance( p_rSeconds );

            // Each body takes one step per frame using the frame's deltaTime, before Start and
            // Update, with no collision response; Unity instead advances 2D physics in fixed steps
            // of Time.fixedDeltaTime, which can run zero, one or several times in a frame.
            foreach( Rigidbody2D t_Body in lstActiveComponents( typeof( Rigidbody2D ) ) )
                t_Body.vStep( Time.deltaTime );

            vStartNew( );
            Action[] t_aInput = ms_lstInput.ToArray( );
            ms_lstInput.Clear( );
            foreach( Action t_Input in t_aInput )
                t_Input( );
            vStartNew( );
            foreach( MonoBehaviour t_Script in lstLiveScripts( ) )
            {
                if( t_Script.m_fStarted && t_Script.m_fLive )
                    vSend( t_Script, "Update" );
            }
            vStepCoroutines( );
            foreach( MonoBehaviour t_Script in lstLiveScripts( ) )
            {
                if( t_Script.m_fStarted && t_Script.m_fLive )
                    vSend( t_Script, "LateUpdate" );
            }

            ms_setKeysDown.Clear( );
            vFlushDestroyed( );
            if( ms_strPendingLevel != null )
            {
                string t_strScene = ms_strPendingLevel;
                ms_strPendingLevel = null;
                vLoadLevel( t_strScene );
            }
        }

        private static void vStartNew( )
        {
            foreach( MonoBehaviour t_Script in lstLiveScripts( ) )
            {
                if( !t_Script.m_fStarted && t_Script.m_fLive )
                {
                    t_Script.m_fStarted = true;
                    vSend( t_Script, "Start" );
                }
            }
        }

        /// <summary>
        /// Hands a touch, click or typed text to the next frame, which delivers it after its Start
        /// calls and before its Update calls, as the engine's input reaches the scripts.
        /// </summary>
        public static void vInput( Action p_Input )
        {
            ms_lstInput.Add( p_Input );
        }

        /// <summary>
        /// Input.GetKeyDown answers true for this key during the next frame.
        /// </summary>
        public static void vPressKey( KeyCode p_eKey )
        {
            ms_setKeysDown.Add( p_eKey );
        }

        /// <summary>
        /// Sends a message, such as OnApplicationFocus, to every enabled script of an active object.
        /// </summary>
        public static void vSendToAll( string p_strMessage, object p_Value )
        {
            foreach( MonoBehaviour t_Script in lstLiveScripts( ) )
            {
                if( t_Script.m_fLive )
                    vSend( t_Script, p_strMessage, p_Value );
            }
        }

        /// <summary>
        /// Reports that a body touched a collider: its scripts get OnTriggerEnter2D.
        /// </summary>
        public static void vContact( Rigidbody2D p_Body, Collider2D p_Other )
        {
            // This call sends only OnTriggerEnter2D, and only to the scripts on the body's own
            // object; Unity sends OnTriggerEnter2D to the scripts on both objects in the contact.
            foreach( Component t_Component in p_Body.gameObject.m_lstComponents.ToArray( ) )
            {
                if( t_Component is MonoBehaviour t_Script && t_Script.m_fLive )
                    vSend( t_Script, "OnTriggerEnter2D", p_Other );
            }
        }

        //////////////
        // Messages //
        //////////////

        internal static void vRegister( GameObject p_Object )
        {
            if( p_Object.m_fPrefab )
                return;
            ms_lstObjects.Add( p_Object );
            if( ms_fBuildingScene )
                ms_lstBuilt.Add( p_Object );
        }

        /// <summary>
        /// Brings a script in line with its object's state: Awake the first time its object is
        /// active, then OnEnable or OnDisable when it starts or stops being enabled and active.
        /// </summary>
        internal static void vRefresh( MonoBehaviour p_Script )
        {
            GameObject t_Object = p_Script.gameObject;
            if( p_Script.m_fDestroyed || t_Object.m_fPrefab || ms_nDeferred > 0 )
                return;

            if( !t_Object.activeInHierarchy )
                ms_lstCoroutines.RemoveAll( co => co.m_Owner == (object)p_Script );
            else if( !p_Script.m_fAwoken )
            {
                p_Script.m_fAwoken = true;
                vSend( p_Script, "Awake" );
            }

            bool t_fLive = p_Script.m_fAwoken && p_Script.m_fEnabled && t_Object.activeInHierarchy && !p_Script.m_fDestroyed;
            if( t_fLive != p_Script.m_fLive )
            {
                p_Script.m_fLive = t_fLive;
                vSend( p_Script, t_fLive ? "OnEnable" : "OnDisable" );
            }
        }

        internal static void vRefreshTree( GameObject p_Object )
        {
            vRefreshObject( p_Object );
            Transform t_Transform = p_Object.transform;
            for( int i = 0; i < t_Transform.childCount; i++ )
                vRefreshTree( t_Transform.GetChild( i ).gameObject );
        }

        private static void vRefreshObject( GameObject p_Object )
        {
            foreach( Component t_Component in p_Object.m_lstComponents.ToArray( ) )
            {
                if( t_Component is MonoBehaviour t_Script )
                    vRefresh( t_Script );
            }
        }

        /// <summary>
        /// Calls the script's method of that name, whatever its access, if it has one.
        /// </summary>
        internal static void vSend( MonoBehaviour p_Script, string p_strMethod, params object[] p_aArgs )
        {
            MethodInfo t_Method = miFind( p_Script.GetType( ), p_strMethod, p_aArgs.Length );
            if( t_Method == null )
                return;
            try
            {
                t_Method.Invoke( p_Script, p_aArgs );
            }
            catch( TargetInvocationException t_Exception )
            {
                // The script's exception is rethrown with its original stack trace, so it leaves
                // through the caller, such as vRunFrame, and the rest of that frame's calls are
                // skipped; Unity instead logs an exception thrown from a message and goes on
                // calling the other scripts.
                System.Runtime.ExceptionServices.ExceptionDispatchInfo.Capture( t_Exception.InnerException ).Throw( );
            }
        }

        private static MethodInfo miFind( Type p_Type, string p_strMethod, int p_nArgs )
        {
            MethodInfo t_Method;
            if( ms_dictMethods.TryGetValue( ( p_Type, p_strMethod, p_nArgs ), out t_Method ) )
                return t_Method;
            for( Type t_Type = p_Type; t_Type != null && t_Method == null; t_Type = t_Type.BaseType )
            {
                foreach( MethodInfo t_Candidate in t_Type.GetMethods( BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic ) )
                {
                    if( t_Candidate.Name == p_strMethod && t_Candidate.GetParameters( ).Length == p_nArgs )
                    {
                        t_Method = t_Candidate;
                        break;
                    }
                }
            }
            ms_dictMethods[ ( p_Type, p_strMethod, p_nArgs ) ] = t_Method;
            return t_Method;
        }

        private static List<MonoBehaviour> lstLiveScripts( )
        {
            List<MonoBehaviour> t_lst = new List<MonoBehaviour>( );
            foreach( Component t_Component in lstActiveComponents( typeof( MonoBehaviour ) ) )
            {
                MonoBehaviour t_Script = (MonoBehaviour)t_Component;
                if( t_Script.m_fLive )
                    t_lst.Add( t_Script );
            }
            return t_lst;
        }

        internal static List<Component> lstActiveComponents( Type p_Type )
        {
            List<Component> t_lst = new List<Component>( );
            foreach( GameObject t_Object in ms_lstObjects.ToArray( ) )
            {
                if( t_Object.m_fDestroyed || !t_Object.activeInHierarchy )
                    continue;
                foreach( Component t_Component in t_Object.m_lstComponents )
                {
                    if( p_Type.IsInstanceOfType( t_Component ) && !t_Component.m_fDestroyed )
                        t_lst.Add( t_Component );
                }
            }
            return t_lst;
        }

        ////////////////
        // Coroutines //
        ////////////////

        internal static Coroutine coStart( MonoBehaviour p_Owner, IEnumerator p_Routine )
        {
            Coroutine t_Coroutine = new Coroutine( );
            t_Coroutine.m_Owner = p_Owner;
            t_Coroutine.m_Routine = p_Routine;
            t_Coroutine.m_nFrameStarted = ms_nFrame;
            ms_lstCoroutines.Add( t_Coroutine );
            vStep( t_Coroutine );
            return t_Coroutine;
        }

        private static void vStep( Coroutine p_Coroutine )
        {
            if( !p_Coroutine.m_Routine.MoveNext( ) )
            {
                p_Coroutine.m_fDone = true;
                ms_lstCoroutines.Remove( p_Coroutine );
                return;
            }
            WaitForSeconds t_Wait = p_Coroutine.m_Routine.Current as WaitForSeconds;
            // Any yielded value other than WaitForSeconds leaves the resume time at zero, so the
            // routine resumes in the next frame's coroutine pass; that includes a yielded
            // Coroutine, which in Unity makes the caller wait until that coroutine finishes.
            p_Coroutine.m_rResumeTime = t_Wait != null ? Time.time + t_Wait.m_rSeconds : 0f;
        }

        private static void vStepCoroutines( )
        {
            foreach( Coroutine t_Coroutine in ms_lstCoroutines.ToArray( ) )
            {
                if( t_Coroutine.m_fDone || t_Coroutine.m_nFrameStarted == ms_nFrame || Time.time < t_Coroutine.m_rResumeTime )
                    continue;
                if( !t_Coroutine.m_Owner || !t_Coroutine.m_Owner.gameObject.activeInHierarchy )
                {
                    ms_lstCoroutines.Remove( t_Coroutine );
                    continue;
                }
                vStep( t_Coroutine );
            }
        }

        /////////////
        // Destroy //
        /////////////

        internal static void vDestroy( Object p_Object )
        {
            if( p_Object && !ms_lstToDestroy.Contains( p_Object ) )
                ms_lstToDestroy.Add( p_Object );
        }

        private static void vFlushDestroyed( )
        {
            while( ms_lstToDestroy.Count > 0 )
            {
                Object[] t_aObjects = ms_lstToDestroy.ToArray( );
                ms_lstToDestroy.Clear( );
                foreach( Object t_Object in t_aObjects )
                    vDestroyNow( t_Object );
            }
        }

        private static void vDestroyNow( Object p_Object )
        {
            if( !p_Object )
                return;
            if( p_Object is GameObject t_Object )
            {
                Transform t_Transform = t_Object.transform;
                for( int i = t_Transform.childCount - 1; i >= 0; i-- )
                    vDestroyNow( t_Transform.GetChild( i ).gameObject );
                foreach( Component t_Component in t_Object.m_lstComponents.ToArray( ) )
                    vDestroyComponent( t_Component );
                t_Object.m_fDestroyed = true;
                ms_lstObjects.Remove( t_Object );
                t_Transform.parent = null;
            }
            else if( p_Object is Component t_Component )
            {
                vDestroyComponent( t_Component );
                t_Component.gameObject.m_lstComponents.Remove( t_Component );
            }
            else
                p_Object.m_fDestroyed = true;
        }

        private static void vDestroyComponent( Component p_Component )
        {
            if( p_Component is MonoBehaviour t_Script )
            {
                if( t_Script.m_fLive )
                {
                    t_Script.m_fLive = false;
                    vSend( t_Script, "OnDisable" );
                }
                if( t_Script.m_fAwoken )
                    vSend( t_Script, "OnDestroy" );
                ms_lstCoroutines.RemoveAll( co => co.m_Owner == (object)t_Script );
            }
            p_Component.m_fDestroyed = true;
        }

        /////////////////
        // Instantiate //
        /////////////////

        /// <summary>
        /// Copies an object, or a component's object, with its children, the way Instantiate does:
        /// public and [SerializeField] fields are copied, and references into the copied hierarchy
        /// point at the copies. The copies then get Awake and OnEnable.
        /// </summary>
        internal static Object Clone( Object p_Original )
        {
            GameObject t_Source = p_Original as GameObject ?? ( (Component)p_Original ).gameObject;
            Dictionary<object, object> t_dictMap = new Dictionary<object, object>( ReferenceEqualityComparer.Instance );
            List<Component> t_lstSources = new List<Component>( );

            ms_nDeferred++;
            GameObject t_Copy;
            try
            {
                t_Copy = goCopyTree( t_Source, null, t_dictMap, t_lstSources );
                t_Copy.name = t_Source.name + "(Clone)";
                foreach( Component t_Component in t_lstSources )
                    vCopyFields( t_Component, t_dictMap[ t_Component ], t_Component.GetType( ), t_dictMap );
            }
            finally
            {
                ms_nDeferred--;
            }
            vRefreshTree( t_Copy );

            return p_Original is GameObject ? t_Copy : (Object)t_dictMap[ p_Original ];
        }

        private static GameObject goCopyTree( GameObject p_Source, Transform p_Parent, Dictionary<object, object> p_dictMap, List<Component> p_lstSources )
        {
            GameObject t_Copy = new GameObject( p_Source.name );
            t_Copy.tag = p_Source.tag;
            t_Copy.layer = p_Source.layer;
            t_Copy.m_fActiveSelf = p_Source.m_fActiveSelf;
            t_Copy.transform.localPosition = p_Source.transform.localPosition;
            t_Copy.transform.rotation = p_Source.transform.rotation;
            t_Copy.transform.localScale = p_Source.transform.localScale;
            if( p_Parent != null )
                t_Copy.transform.parent = p_Parent;
            p_dictMap[ p_Source ] = t_Copy;
            p_dictMap[ p_Source.transform ] = t_Copy.transform;

            foreach( Component t_Component in p_Source.m_lstComponents )
            {
                if( t_Component is Transform || t_Component.m_fDestroyed )
                    continue;
                Component t_New = (Component)Activator.CreateInstance( t_Component.GetType( ), true );
                t_New.gameObject = t_Copy;
                if( t_Component is Behaviour t_Behaviour )
                    ( (Behaviour)t_New ).m_fEnabled = t_Behaviour.m_fEnabled;
                t_Copy.m_lstComponents.Add( t_New );
                p_dictMap[ t_Component ] = t_New;
                p_lstSources.Add( t_Component );
            }

            for( int i = 0; i < p_Source.transform.childCount; i++ )
                goCopyTree( p_Source.transform.GetChild( i ).gameObject, t_Copy.transform, p_dictMap, p_lstSources );
            return t_Copy;
        }

        private static void vCopyFields( object p_From, object p_To, Type p_Type, Dictionary<object, object> p_dictMap )
        {
            for( Type t_Type = p_Type; t_Type != null && t_Type != typeof( MonoBehaviour ) && t_Type != typeof( Behaviour ) && t_Type != typeof( Component ) && t_Type != typeof( object ); t_Type = t_Type.BaseType )
            {
                foreach( FieldInfo t_Field in t_Type.GetFields( BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic ) )
                {
                    bool t_fSerialized = ( t_Field.IsPublic && !t_Field.IsNotSerialized && !t_Field.IsInitOnly ) || t_Field.IsDefined( typeof( SerializeField ), false );
                    object t_Value;
                    if( t_fSerialized && fCopyValue( t_Field.GetValue( p_From ), p_dictMap, out t_Value ) )
                        t_Field.SetValue( p_To, t_Value );
                }
            }
        }

        /// <summary>
        /// The copy of one field's value: engine objects map to their copies, arrays, lists and
        /// [Serializable] classes are copied element by element, and delegates are bound to the
        /// copies of their targets. False for a value Unity wouldn't serialize.
        /// </summary>
        private static bool fCopyValue( object p_Value, Dictionary<object, object> p_dictMap, out object p_Copy )
        {
            p_Copy = p_Value;
            if( p_Value == null || p_Value is string || p_Value.GetType( ).IsValueType )
                return true;

            object t_Mapped;
            if( p_Value is Object )
            {
                if( p_dictMap.TryGetValue( p_Value, out t_Mapped ) )
                    p_Copy = t_Mapped;
                return true;
            }

            // A public delegate field passes the serialization test in vCopyFields, so the copy
            // gets the original's delegates; Unity does not serialize delegate fields, so after
            // Instantiate they hold whatever the copy's constructor gave them.
            if( p_Value is Delegate t_Delegate )
            {
                Delegate t_Result = null;
                foreach( Delegate t_Single in t_Delegate.GetInvocationList( ) )
                {
                    Delegate t_Bound = t_Single;
                    if( t_Single.Target != null && p_dictMap.TryGetValue( t_Single.Target, out t_Mapped ) )
                        t_Bound = Delegate.CreateDelegate( t_Single.GetType( ), t_Mapped, t_Single.Method );
                    t_Result = Delegate.Combine( t_Result, t_Bound );
                }
                p_Copy = t_Result;
                return true;
            }

            Type t_Type = p_Value.GetType( );
            object t_Element;
            if( p_Value is Array t_aSource )
            {
                Array t_aCopy = Array.CreateInstance( t_Type.GetElementType( ), t_aSource.Length );
                for( int i = 0; i < t_aSource.Length; i++ )
                {
                    if( fCopyValue( t_aSource.GetValue( i ), p_dictMap, out t_Element ) )
                        t_aCopy.SetValue( t_Element, i );
                }
                p_Copy = t_aCopy;
                return true;
            }

            if( t_Type.IsGenericType && t_Type.GetGenericTypeDefinition( ) == typeof( List<> ) )
            {
                IList t_lstCopy = (IList)Activator.CreateInstance( t_Type );
                foreach( object t_Item in (IList)p_Value )
                    t_lstCopy.Add( fCopyValue( t_Item, p_dictMap, out t_Element ) ? t_Element : t_Item );
                p_Copy = t_lstCopy;
                return true;
            }

            if( t_Type.IsSerializable && !( t_Type.Namespace ?? string.Empty ).StartsWith( "System" ) )
            {
                p_Copy = RuntimeHelpers.GetUninitializedObject( t_Type );
                vCopyFields( p_Value, p_Copy, t_Type, p_dictMap );
                return true;
            }
            return false;
        }
    }
}

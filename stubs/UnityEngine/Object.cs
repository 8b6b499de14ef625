// Stand-in for Unity's UnityEngine.Object, Component, Behaviour and MonoBehaviour: the members the
// game's scripts and the host call, with Unity's null rules for destroyed objects.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Object
    {
        private string m_strName = string.Empty;
        internal bool m_fDestroyed;

        public virtual string name
        {
            get { return m_strName; }
            set { m_strName = value; }
        }

        // A destroyed object converts to false and compares equal to null, as in Unity.
        public static implicit operator bool( Object p_Object )
        {
            return !ReferenceEquals( p_Object, null ) && !p_Object.m_fDestroyed;
        }

        public static bool operator ==( Object p_A, Object p_B )
        {
            bool t_fA = p_A;
            bool t_fB = p_B;
            if( !t_fA || !t_fB )
                return t_fA == t_fB;
            return ReferenceEquals( p_A, p_B );
        }

        public static bool operator !=( Object p_A, Object p_B )
        {
            return !( p_A == p_B );
        }

        public override bool Equals( object p_Other )
        {
            return p_Other is Object t_Other ? this == t_Other : ( p_Other == null && !this );
        }

        public override int GetHashCode( )
        {
            return System.Runtime.CompilerServices.RuntimeHelpers.GetHashCode( this );
        }

        /// <summary>
        /// Returns the bare name, while Unity's Object.ToString adds the type in parentheses after
        /// it.
        /// </summary>
        public override string ToString( )
        {
            return name;
        }

        public static Object Instantiate( Object p_Original )
        {
            return EngineHost.Clone( p_Original );
        }

        public static Object Instantiate( Object p_Original, Vector3 p_v3Position, Quaternion p_Rotation )
        {
            Object t_Copy = EngineHost.Clone( p_Original );
            Transform t_Transform = t_Copy is GameObject t_Object ? t_Object.transform : ( (Component)t_Copy ).transform;
            t_Transform.position = p_v3Position;
            t_Transform.rotation = p_Rotation;
            return t_Copy;
        }

        public static void Destroy( Object p_Object )
        {
            EngineHost.vDestroy( p_Object );
        }

        public static void DontDestroyOnLoad( Object p_Object )
        {
            GameObject t_Object = p_Object is Component t_Component ? t_Component.gameObject : p_Object as GameObject;
            if( t_Object != null )
                t_Object.transform.root.gameObject.m_fKept = true;
        }

        public static Object FindObjectOfType( Type p_Type )
        {
            foreach( Component t_Component in EngineHost.lstActiveComponents( p_Type ) )
                return t_Component;
            return null;
        }

        public static T FindObjectOfType<T>( ) where T : Object
        {
            return FindObjectOfType( typeof( T ) ) as T;
        }

        public static T[] FindObjectsOfType<T>( ) where T : Object
        {
            List<T> t_lst = new List<T>( );
            foreach( Component t_Component in EngineHost.lstActiveComponents( typeof( T ) ) )
                t_lst.Add( t_Component as T );
            return t_lst.ToArray( );
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }

        public Transform transform { get { return gameObject.transform; } }

        public string tag
        {
            get { return gameObject.tag; }
            set { gameObject.tag = value; }
        }

        public override string name
        {
            get { return gameObject.name; }
            set { gameObject.name = value; }
        }

        public ParticleSystem particleSystem { get { return GetComponent<ParticleSystem>( ); } }

        public T GetComponent<T>( )
        {
            return gameObject.GetComponent<T>( );
        }

        public Component GetComponent( Type p_Type )
        {
            return gameObject.GetComponent( p_Type );
        }

        public T[] GetComponentsInChildren<T>( )
        {
            return gameObject.GetComponentsInChildren<T>( );
        }
    }

    public class Behaviour : Component
    {
        internal bool m_fEnabled = true;

        public bool enabled
        {
            get { return m_fEnabled; }
            set
            {
                if( m_fEnabled == value )
                    return;
                m_fEnabled = value;
                if( this is MonoBehaviour t_Script )
                    EngineHost.vRefresh( t_Script );
            }
        }
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool m_fAwoken;
        internal bool m_fStarted;
        internal bool m_fLive;

        public Coroutine StartCoroutine( IEnumerator p_Routine )
        {
            return EngineHost.coStart( this, p_Routine );
        }
    }

    /// <summary>
    /// A running coroutine; it ends when its routine does, or when its object is destroyed or
    /// deactivated.
    /// </summary>
    public sealed class Coroutine
    {
        internal MonoBehaviour m_Owner;
        internal IEnumerator m_Routine;
        internal float m_rResumeTime;
        internal int m_nFrameStarted;
        internal bool m_fDone;
    }

    public sealed class WaitForSeconds
    {
        internal float m_rSeconds;

        public WaitForSeconds( float p_rSeconds )
        {
            m_rSeconds = p_rSeconds;
        }
    }

    [AttributeUsage( AttributeTargets.Field )]
    public sealed class SerializeField : Attribute
    {
    }

    [AttributeUsage( AttributeTargets.Class, AllowMultiple = true )]
    public sealed class RequireComponent : Attribute
    {
        internal Type m_Type;

        public RequireComponent( Type p_Type )
        {
            m_Type = p_Type;
        }
    }
}

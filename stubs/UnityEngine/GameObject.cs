// Stand-in for Unity's GameObject and Transform: a named, tagged object holding components, placed
// in a hierarchy of transforms.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public sealed class GameObject : Object
    {
        internal readonly List<Component> m_lstComponents = new List<Component>( );
        internal bool m_fActiveSelf = true;
        internal bool m_fPrefab;
        internal bool m_fKept;

        public string tag { get; set; } = "Untagged";

        public int layer { get; set; }

        public Transform transform { get; private set; }

        public GameObject( string p_strName )
        {
            name = p_strName;
            m_fPrefab = EngineHost.ms_fBuildingPrefab;
            transform = new Transform( );
            transform.gameObject = this;
            m_lstComponents.Add( transform );
            EngineHost.vRegister( this );
        }

        public bool activeSelf { get { return m_fActiveSelf; } }

        public bool activeInHierarchy
        {
            get { return m_fActiveSelf && ( transform.parent == null || transform.parent.gameObject.activeInHierarchy ); }
        }

        public void SetActive( bool p_fActive )
        {
            if( m_fActiveSelf == p_fActive || m_fDestroyed )
                return;
            m_fActiveSelf = p_fActive;
            EngineHost.vRefreshTree( this );
        }

        public T AddComponent<T>( ) where T : Component
        {
            return (T)AddComponent( typeof( T ) );
        }

        public Component AddComponent( Type p_Type )
        {
            foreach( RequireComponent t_Require in p_Type.GetCustomAttributes( typeof( RequireComponent ), true ) )
            {
                if( GetComponent( t_Require.m_Type ) == null )
                    AddComponent( t_Require.m_Type );
            }

            Component t_Component = (Component)Activator.CreateInstance( p_Type, true );
            t_Component.gameObject = this;
            m_lstComponents.Add( t_Component );
            if( t_Component is MonoBehaviour t_Script )
                EngineHost.vRefresh( t_Script );
            return t_Component;
        }

        public T GetComponent<T>( )
        {
            foreach( Component t_Component in m_lstComponents )
            {
                if( t_Component is T t_Found && !t_Component.m_fDestroyed )
                    return t_Found;
            }
            return default( T );
        }

        public Component GetComponent( Type p_Type )
        {
            foreach( Component t_Component in m_lstComponents )
            {
                if( p_Type.IsInstanceOfType( t_Component ) && !t_Component.m_fDestroyed )
                    return t_Component;
            }
            return null;
        }

        /// <summary>
        /// Components of this object and its descendants, skipping inactive objects.
        /// </summary>
        public T[] GetComponentsInChildren<T>( )
        {
            List<T> t_lst = new List<T>( );
            vCollect( t_lst );
            return t_lst.ToArray( );
        }

        private void vCollect<T>( List<T> p_lst )
        {
            if( !activeInHierarchy )
                return;
            foreach( Component t_Component in m_lstComponents )
            {
                if( t_Component is T t_Found && !t_Component.m_fDestroyed )
                    p_lst.Add( t_Found );
            }
            for( int i = 0; i < transform.childCount; i++ )
                transform.GetChild( i ).gameObject.vCollect( p_lst );
        }

        public void SendMessage( string p_strMethod, object p_Value = null )
        {
            foreach( Component t_Component in m_lstComponents.ToArray( ) )
            {
                if( t_Component is MonoBehaviour t_Script && !t_Script.m_fDestroyed )
                    EngineHost.vSend( t_Script, p_strMethod, p_Value == null ? new object[ 0 ] : new object[] { p_Value } );
            }
        }

        /// <summary>
        /// Matches the whole name only. Unity's GameObject.Find also walks the hierarchy when the
        /// name contains a slash, and this stub does not.
        /// </summary>
        public static GameObject Find( string p_strName )
        {
            foreach( GameObject t_Object in EngineHost.ms_lstObjects )
            {
                if( t_Object.name == p_strName && t_Object.activeInHierarchy )
                    return t_Object;
            }
            return null;
        }

        /// <summary>
        /// A tag not defined in the project gives null here, the same as a tag no object carries,
        /// whereas Unity throws for an undefined tag.
        /// </summary>
        public static GameObject FindWithTag( string p_strTag )
        {
            foreach( GameObject t_Object in EngineHost.ms_lstObjects )
            {
                if( t_Object.tag == p_strTag && t_Object.activeInHierarchy )
                    return t_Object;
            }
            return null;
        }
    }

    public enum Space
    {
        World,
        Self
    }

    /// <summary>
    /// Position and scale in a hierarchy; a world position is the parent's position plus the local
    /// position scaled by the parents' scales. Rotation is held but does not move children.
    /// </summary>
    public sealed class Transform : Component
    {
        private Transform m_Parent;
        private readonly List<Transform> m_lstChildren = new List<Transform>( );

        public Vector3 localPosition { get; set; }

        public Quaternion rotation { get; set; } = Quaternion.identity;

        public Vector3 localScale { get; set; } = new Vector3( 1f, 1f, 1f );

        public Transform parent
        {
            get { return m_Parent; }
            // The setter keeps localPosition, so the world position follows the new parent.
            // Assigning Unity's Transform.parent keeps the world position instead, as SetParent
            // with worldPositionStays true does.
            set
            {
                if( m_Parent != null )
                    m_Parent.m_lstChildren.Remove( this );
                m_Parent = value;
                if( m_Parent != null )
                    m_Parent.m_lstChildren.Add( this );
                EngineHost.vRefreshTree( gameObject );
            }
        }

        public Transform root { get { return m_Parent == null ? this : m_Parent.root; } }

        public int childCount { get { return m_lstChildren.Count; } }

        public Transform GetChild( int p_nIndex )
        {
            return m_lstChildren[ p_nIndex ];
        }

        private Vector3 v3LossyScale
        {
            get { return m_Parent == null ? localScale : Vector3.Scale( m_Parent.v3LossyScale, localScale ); }
        }

        public Vector3 position
        {
            get { return m_Parent == null ? localPosition : m_Parent.position + Vector3.Scale( m_Parent.v3LossyScale, localPosition ); }
            set
            {
                if( m_Parent == null )
                {
                    localPosition = value;
                    return;
                }
                Vector3 t_v3Scale = m_Parent.v3LossyScale;
                Vector3 t_v3Offset = value - m_Parent.position;
                localPosition = new Vector3( t_v3Offset.x / t_v3Scale.x, t_v3Offset.y / t_v3Scale.y, t_v3Offset.z / t_v3Scale.z );
            }
        }

        /// <summary>
        /// Moves by world units along the world axes, or along this transform's own axes, which are
        /// the world's since rotation is not applied.
        /// </summary>
        public void Translate( float p_rX, float p_rY, float p_rZ, Space p_eRelativeTo )
        {
            position = position + new Vector3( p_rX, p_rY, p_rZ );
        }
    }
}

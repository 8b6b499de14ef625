// Stand-in for Unity's built-in components and assets: 2D bodies and colliders, sound, particles,
// the animator, and placeholder clips, sprites and textures with no content.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public static class Physics
    {
        public static Vector3 gravity { get { return new Vector3( 0f, -9.81f, 0f ); } }
    }

    public static class Physics2D
    {
        public static Vector2 gravity { get { return new Vector2( 0f, -9.81f ); } }
    }

    /// <summary>
    /// A body that, unless kinematic, gains gravity times gravityScale each frame and moves its
    /// transform by its velocity.
    /// </summary>
    public class Rigidbody2D : Component
    {
        public Vector2 velocity { get; set; }

        public bool isKinematic { get; set; }

        public float gravityScale { get; set; } = 1f;

        public float rotation { get; set; }

        internal void vStep( float p_rDelta )
        {
            if( isKinematic )
                return;
            velocity = velocity + Physics2D.gravity * ( gravityScale * p_rDelta );
            transform.position = transform.position + (Vector3)( velocity * p_rDelta );
        }
    }

    public class Collider2D : Behaviour
    {
    }

    public class BoxCollider2D : Collider2D
    {
    }

    /// <summary>
    /// A physics collision; the host reports contacts as triggers, so none is ever made here.
    /// </summary>
    public class Collision2D
    {
        public Collider2D collider { get; }
    }

    public class Collider : Component
    {
    }

    public class Camera : Behaviour
    {
    }

    public class Light : Behaviour
    {
    }

    public class Animation : Behaviour
    {
    }

    public class Renderer : Component
    {
    }

    public class NetworkView : Behaviour
    {
    }

    public class AudioClip : Object
    {
        public float length { get; private set; }

        public AudioClip( string p_strName, float p_rLength )
        {
            name = p_strName;
            length = p_rLength;
        }
    }

    /// <summary>
    /// Plays its clip for the clip's length, or until stopped when looping.
    /// </summary>
    public class AudioSource : Behaviour
    {
        private bool m_fPlaying;
        private float m_rEndTime;

        public AudioClip clip;

        public float volume = 1f;

        public bool loop;

        public bool isPlaying
        {
            get { return m_fPlaying && enabled && ( loop || Time.time < m_rEndTime ); }
        }

        public void Play( )
        {
            m_fPlaying = clip != null;
            m_rEndTime = Time.time + ( clip != null ? clip.length : 0f );
        }

        public void Stop( )
        {
            m_fPlaying = false;
        }
    }

    /// <summary>
    /// Emits while playing; its particles live on for its duration after the last Play.
    /// </summary>
    public class ParticleSystem : Component
    {
        private float m_rPlayedAt = float.NegativeInfinity;

        public float duration = 1f;

        public bool isPlaying { get; private set; }

        public void Play( )
        {
            isPlaying = true;
            m_rPlayedAt = Time.time;
        }

        public void Stop( )
        {
            isPlaying = false;
        }

        public bool IsAlive( )
        {
            return isPlaying || Time.time < m_rPlayedAt + duration;
        }
    }

    /// <summary>
    /// Triggers run at once the listeners the scene attached to their names, which stand in for
    /// the animation events of the clips they would start.
    /// </summary>
    public class Animator : Behaviour
    {
        private readonly Dictionary<string, List<Action>> m_dictListeners = new Dictionary<string, List<Action>>( );

        public void vAddTriggerListener( string p_strTrigger, Action p_Listener )
        {
            if( !m_dictListeners.ContainsKey( p_strTrigger ) )
                m_dictListeners[ p_strTrigger ] = new List<Action>( );
            m_dictListeners[ p_strTrigger ].Add( p_Listener );
        }

        public void SetTrigger( string p_strTrigger )
        {
            List<Action> t_lstListeners;
            if( m_dictListeners.TryGetValue( p_strTrigger, out t_lstListeners ) )
            {
                foreach( Action t_Listener in t_lstListeners.ToArray( ) )
                    t_Listener( );
            }
        }

        /// <summary>
        /// A trigger is used up as soon as it is set, so none is ever left waiting to be reset.
        /// </summary>
        public void ResetTrigger( string p_strTrigger )
        {
        }
    }

    public class Sprite : Object
    {
        public Sprite( string p_strName )
        {
            name = p_strName;
        }
    }

    public class Texture : Object
    {
    }

    public class Texture2D : Texture
    {
        public Texture2D( int p_nWidth, int p_nHeight )
        {
        }
    }
}

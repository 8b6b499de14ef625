// Stand-in for NGUI's tweens: UITweener and its TweenAlpha, TweenPosition, TweenHeight and
// TweenVolume, the TweenLabelNumber add-on, UIPlayTween and UI2DSpriteAnimation. They move over
// game time in Update.
using UnityEngine;

/// <summary>
/// Moves a factor between 0 (from) and 1 (to) over duration seconds, after waiting delay seconds,
/// while enabled. At the end it disables itself and runs the finish callback.
/// </summary>
public abstract class UITweener : MonoBehaviour
{
    public float delay;

    public float duration = 1f;

    private float m_rFactor;
    private float m_rDelayLeft;
    private bool m_fForward = true;
    private EventDelegate.Callback m_cbFinished;

    public void PlayForward( )
    {
        vPlay( true );
    }

    public void PlayReverse( )
    {
        vPlay( false );
    }

    private void vPlay( bool p_fForward )
    {
        // The delay is waited when a stopped tween starts, not when a running one turns round.
        if( !enabled )
            m_rDelayLeft = delay;
        m_fForward = p_fForward;
        enabled = true;
    }

    /// <summary>
    /// Rewinds to the start of the current direction and applies that value.
    /// </summary>
    public void ResetToBeginning( )
    {
        m_rFactor = m_fForward ? 0f : 1f;
        m_rDelayLeft = delay;
        vApply( m_rFactor );
    }

    /// <summary>
    /// The callback replaces the one given before.
    /// </summary>
    public void SetOnFinished( EventDelegate.Callback p_cbFinished )
    {
        m_cbFinished = p_cbFinished;
    }

    private void Update( )
    {
        float t_rDelta = Time.deltaTime;
        if( m_rDelayLeft > 0f )
        {
            m_rDelayLeft -= t_rDelta;
            if( m_rDelayLeft > 0f )
                return;
            t_rDelta = -m_rDelayLeft;
            m_rDelayLeft = 0f;
        }

        float t_rStep = duration > 0f ? t_rDelta / duration : 1f;
        m_rFactor = Mathf.Clamp01( m_rFactor + ( m_fForward ? t_rStep : -t_rStep ) );
        vApply( m_rFactor );

        if( m_fForward ? m_rFactor >= 1f : m_rFactor <= 0f )
        {
            enabled = false;
            if( m_cbFinished != null )
                m_cbFinished( );
        }
    }

    protected abstract void vApply( float p_rFactor );
}

public class TweenAlpha : UITweener
{
    public float from = 1f;
    public float to = 1f;

    protected override void vApply( float p_rFactor )
    {
        UIRect t_Rect = GetComponent<UIRect>( );
        if( t_Rect != null )
            t_Rect.alpha = Mathf.Lerp( from, to, p_rFactor );
    }
}

public class TweenPosition : UITweener
{
    public Vector3 from;
    public Vector3 to;

    protected override void vApply( float p_rFactor )
    {
        transform.localPosition = from + ( to - from ) * p_rFactor;
    }
}

public class TweenHeight : UITweener
{
    public int from = 100;
    public int to = 100;

    public UIWidget cachedWidget { get { return GetComponent<UIWidget>( ); } }

    protected override void vApply( float p_rFactor )
    {
        cachedWidget.height = Mathf.RoundToInt( Mathf.Lerp( from, to, p_rFactor ) );
    }
}

public class TweenVolume : UITweener
{
    public float from = 1f;
    public float to = 1f;

    protected override void vApply( float p_rFactor )
    {
        GetComponent<AudioSource>( ).volume = Mathf.Lerp( from, to, p_rFactor );
    }
}

/// <summary>
/// Tweens a number and writes it, rounded to a whole number, into the UILabel on its object
/// through format.
/// </summary>
public class TweenLabelNumber : UITweener
{
    public float from;
    public float to;
    public string format = "{0}";

    public float value { get; private set; }

    protected override void vApply( float p_rFactor )
    {
        value = Mathf.Lerp( from, to, p_rFactor );
        GetComponent<UILabel>( ).text = string.Format( format, Mathf.RoundToInt( value ) );
    }
}

/// <summary>
/// Plays the tweens on its target object, rewinding them first when resetOnPlay is set.
/// </summary>
public class UIPlayTween : MonoBehaviour
{
    public GameObject tweenTarget;

    public bool resetOnPlay;

    public void Play( bool p_fForward )
    {
        GameObject t_Target = tweenTarget != null ? tweenTarget : gameObject;
        foreach( Component t_Component in t_Target.m_lstComponents.ToArray( ) )
        {
            if( t_Component is UITweener t_Tweener )
            {
                if( p_fForward )
                    t_Tweener.PlayForward( );
                else
                    t_Tweener.PlayReverse( );
                if( resetOnPlay )
                    t_Tweener.ResetToBeginning( );
            }
        }
    }
}

/// <summary>
/// Shows its frames one after another at framerate frames a second, once.
/// </summary>
public class UI2DSpriteAnimation : MonoBehaviour
{
    public Sprite[] frames = new Sprite[ 0 ];

    public int framerate = 20;

    private bool m_fPlaying;
    private float m_rStartTime;

    public bool isPlaying
    {
        get { return m_fPlaying && Time.time - m_rStartTime < frames.Length / (float)framerate; }
    }

    public void Play( )
    {
        m_fPlaying = true;
        m_rStartTime = Time.time;
    }

    /// <summary>
    /// Stops and rewinds to the first frame.
    /// </summary>
    public void ResetToBeginning( )
    {
        m_fPlaying = false;
    }

    private void Update( )
    {
        if( isPlaying )
            GetComponent<UI2DSprite>( ).sprite2D = frames[ Mathf.FloorToInt( ( Time.time - m_rStartTime ) * framerate ) ];
    }
}

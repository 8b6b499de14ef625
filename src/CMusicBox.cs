/*
 * Keeps one music component as a static Instance and sets its volume by driving a TweenVolume on
 * the same GameObject. vSetVolume fades from the current volume to a requested level, and a level
 * load fades up to MaxVolume when the audio is off, stopped or silent.
 */
using UnityEngine;

public class CMusicBox : CBaseComponent
{
    public static CMusicBox Instance { get; private set; }

    public float FadeTime = 1f;
    public float MaxVolume = 0.5f;

    private TweenVolume m_VolumeTweener;
    #region Interface
    /// <summary>
    /// Does nothing until Awake has set Instance; disabling and rewinding the tweener first lets a
    /// new fade start from the present volume.
    /// </summary>
    public static void vSetVolume( float p_rVolume = 1f, float p_rDuration = 1f)
    {
        if (Instance)
        {
            Instance.VolumeTweener.enabled = false;
            Instance.VolumeTweener.from = Instance._audio.volume;
            Instance.VolumeTweener.to = p_rVolume;
            Instance.VolumeTweener.duration = p_rDuration;
            Instance.VolumeTweener.ResetToBeginning();

            Instance.VolumeTweener.SetOnFinished(() =>
            {
            });

            Instance.VolumeTweener.PlayForward();
        }
    }

    #endregion

    #region Accessors

    private TweenVolume VolumeTweener
    {
        get
        {
            // The lookup is cached once it finds a component.
            if (m_VolumeTweener == null)
            {
                m_VolumeTweener = GetComponent<TweenVolume>();
            }

            return m_VolumeTweener;
        }
    }
    #endregion

    #region MonoBehaviour Methods
    void Awake()
    {
        if (Instance == null)
        {
            Instance = this;
        }

        else
        {
            // Destroys only this duplicate component, not its GameObject, so Instance stays the
            // first one.
            Destroy(this);
        }
    }

    void OnLevelWasLoaded(int p_nLevel)
    {
        // Music already playing above zero volume is left alone, so a level change does not
        // restart it.
        if (!_audio.enabled || !_audio.isPlaying || _audio.volume == 0f)
        {
            // fade the new one in
            VolumeTweener.enabled = false;
            VolumeTweener.from = _audio.volume;
            VolumeTweener.to = MaxVolume;
            VolumeTweener.duration = FadeTime;
            Instance.VolumeTweener.ResetToBeginning();

            VolumeTweener.SetOnFinished(() =>
            {
            });

            VolumeTweener.PlayForward();
            _audio.enabled = true;
            _audio.Play();
        }
    }
    #endregion
}

/*
 * Abstract MonoBehaviour base that looks up common sibling components on first access and keeps
 * them for later use. It also offers enable and activate helpers and a coroutine that calls an
 * overridable slow update at a fixed rate. A layer-mask test and searches up the parent chain
 * complete it. Every accessor has the same shape, and the helpers below use the cached GameObject
 * accessor rather than calling gameObject directly.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public abstract class CBaseComponent : MonoBehaviour
{
    //Declare Cached Variables
    private Transform           m_Transform = null;
    /// <summary>
    /// Each cache field starts null and is filled by its accessor on first use.
    /// </summary>
    private Rigidbody2D         m_rigidbody = null;
    private Camera              m_camera = null;
    private Light               m_light = null;
    private Animation           m_animation = null;
    private Renderer            m_renderer = null;
    private AudioSource         m_audio = null;
    private NetworkView         m_networkview = null;
    private Collider            m_collider = null;
    private GameObject          m_gameobject = null;

    //Declare Cache Accessors
    public Transform _transform
    {
        get
        {
            try
            {
                // On the first call the ?? falls through to GetComponent and the assignment stores
                // the result, so later calls return the stored reference without another lookup.
                // The catch turns any exception from the lookup into a null result. The accessors
                // below follow the same pattern.
                return m_Transform ?? (m_Transform = this.GetComponent<Transform>());
            }
            catch
            {
                return null;
            }
        }
    }

    public Rigidbody2D _rigidbody
    {
        get
        {
            try
            {
                return m_rigidbody ?? (m_rigidbody = this.GetComponent<Rigidbody2D>());
            }
            catch
            {
                return null;
            }
        }
    }

    public Camera _camera
    {
        get
        {
            try
            {
                return m_camera ?? (m_camera = this.GetComponent<Camera>());
            }
            catch
            {
                return null;
            }
        }
    }

    public Light _light
    {
        get
        {
            try
            {
                return m_light ?? (m_light = this.GetComponent<Light>());
            }
            catch
            {
                return null;
            }
        }
    }

    public Animation _animation
    {
        get
        {
            try
            {
                return m_animation ?? (m_animation = this.GetComponent<Animation>());
            }
            catch
            {
                return null;
            }
        }
    }

    public Renderer _renderer
    {
        get
        {
            try
            {
                return m_renderer ?? (m_renderer = this.GetComponent<Renderer>());
            }
            catch
            {
                return null;
            }
        }
    }

    public AudioSource _audio
    {
        get
        {
            try
            {
                return m_audio ?? (m_audio = this.GetComponent<AudioSource>());
            }
            catch
            {
                return null;
            }
        }
    }

    public NetworkView _networkview
    {
        get
        {
            try
            {
                return m_networkview ?? (m_networkview = this.GetComponent<NetworkView>());
            }
            catch
            {
                return null;
            }
        }
    }

    public Collider _collider
    {
        get
        {
            try
            {
                return m_collider ?? (m_collider = this.GetComponent<Collider>());
            }
            catch
            {
                return null;
            }
        }
    }

    public GameObject _gameobject
    {
        get
        {
            try
            {
                // Caches the gameObject property itself rather than a component lookup; the helper
                // methods below reach the object through this accessor.
                return m_gameobject ?? (m_gameobject = this.gameObject);
            }
            catch
            {
                return null;
            }
        }
    }

    public void vEnable()
    {
        this.enabled = true;
    }

    public void vDisable()
    {
        this.enabled = false;
    }

    public void vSetActive()
    {
        _gameobject.SetActive(true);
    }

    public void vSetInactive()
    {
        // Deactivating the GameObject also makes its children inactive in the hierarchy, not just
        // this component.
        _gameobject.SetActive(false);
    }

    /// <summary>
    /// Coroutine for StartCoroutine that calls vSlowUpdate at once, then waits 1/frequency seconds
    /// between calls. The frequency is clamped to at least 0.01, so 4 gives 0.25 s and 0 gives 100
    /// s. The loop never ends by itself and runs until the coroutine is stopped or its GameObject
    /// is deactivated or destroyed.
    /// </summary>
    protected IEnumerator coUpdate(float p_rFrequency)
    {
        float t_rDelay = 1.0f / Mathf.Max(p_rFrequency, 0.01f);
        while (true)
        {
            vSlowUpdate();
            yield return new WaitForSeconds(t_rDelay);
        }
    }

    /// <summary>
    /// Empty by default; subclasses override it to do work at the rate passed to coUpdate.
    /// </summary>
    protected virtual void vSlowUpdate()
    {
    }

    public virtual void vEditorInitialize()
    {
    }

    public bool InLayerMask(LayerMask p_Mask)
    {
        // Tests the bit for this object's layer: layer 8 gives 1 << 8 = 256, so the result is true
        // only when the mask has bit 8 set.
        return (p_Mask.value & (1 << _gameobject.layer)) > 0;
    }
    
    //Get the first component of type T found in a parent
    public T GetComponentInParents<T>() where T : Component
    {
        // Starts at the parent, so a T on this object itself is never returned. The nearest
        // ancestor holding a T wins, and null is returned if none does; the if (c) uses Unity's
        // object truth test.
        for (Transform t = this._transform.parent; t != null; t = t.parent)
        {
            T c = t.GetComponent<T>();
            if (c)
            {
                return c;
            }
        }
        return null;
    }

    public T[] GetComponentsInParents<T>() where T : Component
    {
        List<T> components = new List<T>();
        // Collects at most one T per ancestor, ordered from the nearest parent up to the root, and
        // returns an empty array when none is found.
        for (Transform t = this._transform.parent; t != null; t = t.parent)
        {
            T c = t.GetComponent<T>();
            if (c)
            {
                components.Add(c);
            }
        }
        return components.ToArray();
    }
}

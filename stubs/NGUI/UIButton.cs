// Stand-in for NGUI's input widgets: EventDelegate, UIButton, UIToggle, UIInput and UIEventTrigger.
// The host delivers clicks, presses and typed text the way NGUI's camera would, by message.
using System;
using System.Collections.Generic;
using UnityEngine;

[Serializable]
public class EventDelegate
{
    public delegate void Callback( );

    [SerializeField] private Callback m_Callback;

    public EventDelegate( Callback p_Callback )
    {
        m_Callback = p_Callback;
    }

    public static void Execute( List<EventDelegate> p_lstDelegates )
    {
        foreach( EventDelegate t_Delegate in p_lstDelegates.ToArray( ) )
        {
            if( t_Delegate.m_Callback != null )
                t_Delegate.m_Callback( );
        }
    }
}

/// <summary>
/// A click, when enabled, runs onClick with current set to this button.
/// </summary>
public class UIButton : MonoBehaviour
{
    public static UIButton current;

    public List<EventDelegate> onClick = new List<EventDelegate>( );

    [SerializeField] private bool m_fClickable = true;

    public bool isEnabled
    {
        get { return m_fClickable; }
        set { m_fClickable = value; }
    }

    private void OnClick( )
    {
        if( !isEnabled )
            return;
        UIButton t_Previous = current;
        current = this;
        EventDelegate.Execute( onClick );
        current = t_Previous;
    }
}

/// <summary>
/// A change of value runs onChange with current set to this toggle; turning on a toggle of a
/// group turns the others of that group off. A click turns a grouped toggle on and flips a lone one.
/// </summary>
public class UIToggle : MonoBehaviour
{
    public static UIToggle current;

    public int group;

    public List<EventDelegate> onChange = new List<EventDelegate>( );

    [SerializeField] private bool m_fValue;

    public bool value
    {
        get { return m_fValue; }
        set
        {
            if( m_fValue == value )
                return;
            m_fValue = value;
            if( value && group != 0 )
            {
                foreach( UIToggle t_Other in FindObjectsOfType<UIToggle>( ) )
                {
                    if( t_Other != this && t_Other.group == group )
                        t_Other.value = false;
                }
            }
            UIToggle t_Previous = current;
            current = this;
            EventDelegate.Execute( onChange );
            current = t_Previous;
        }
    }

    private void OnClick( )
    {
        value = group == 0 ? !value : true;
    }
}

/// <summary>
/// A change of text runs onChange with current set to this input.
/// </summary>
public class UIInput : MonoBehaviour
{
    public static UIInput current;

    public List<EventDelegate> onChange = new List<EventDelegate>( );

    [SerializeField] private string m_strValue = string.Empty;

    public string value
    {
        get { return m_strValue; }
        set
        {
            value = value ?? string.Empty;
            if( m_strValue == value )
                return;
            m_strValue = value;
            UIInput t_Previous = current;
            current = this;
            EventDelegate.Execute( onChange );
            current = t_Previous;
        }
    }
}

/// <summary>
/// A press runs onPress.
/// </summary>
public class UIEventTrigger : MonoBehaviour
{
    public List<EventDelegate> onPress = new List<EventDelegate>( );

    private void OnPress( bool p_fPressed )
    {
        if( p_fPressed )
            EventDelegate.Execute( onPress );
    }
}

/// <summary>
/// Shows its objects while the toggle on its object is on, and hides them while it is off.
/// </summary>
public class UIToggledObjects : MonoBehaviour
{
    public List<GameObject> activate = new List<GameObject>( );

    private void Awake( )
    {
        UIToggle t_Toggle = GetComponent<UIToggle>( );
        t_Toggle.onChange.Add( new EventDelegate( vToggle ) );
        vShow( t_Toggle.value );
    }

    private void vToggle( )
    {
        vShow( UIToggle.current.value );
    }

    private void vShow( bool p_fShow )
    {
        foreach( GameObject t_Object in activate )
            t_Object.SetActive( p_fShow );
    }
}

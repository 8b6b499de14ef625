using UnityEngine;

/// <summary>
/// Shorthands for building scenes and prefabs in code, as a scene file would lay them out.
/// </summary>
public static class CBuild
{
    public static GameObject goNew( string p_strName, GameObject p_Parent = null, string p_strTag = null )
    {
        GameObject t_Object = new GameObject( p_strName );
        if( p_Parent != null )
            t_Object.transform.parent = p_Parent.transform;
        if( p_strTag != null )
            t_Object.tag = p_strTag;
        return t_Object;
    }

    public static T tNew<T>( string p_strName, GameObject p_Parent ) where T : Component
    {
        return goNew( p_strName, p_Parent ).AddComponent<T>( );
    }

    public static UILabel lblNew( string p_strName, GameObject p_Parent, string p_strText = "" )
    {
        UILabel t_Label = tNew<UILabel>( p_strName, p_Parent );
        t_Label.text = p_strText;
        return t_Label;
    }

    public static UIButton btnNew( string p_strName, GameObject p_Parent, EventDelegate.Callback p_cbClick )
    {
        UIButton t_Button = tNew<UIButton>( p_strName, p_Parent );
        t_Button.onClick.Add( new EventDelegate( p_cbClick ) );
        return t_Button;
    }

    /// <summary>
    /// A tween that waits, disabled, until the code plays it.
    /// </summary>
    public static T twAdd<T>( GameObject p_Object, float p_rDuration ) where T : UITweener
    {
        T t_Tweener = p_Object.AddComponent<T>( );
        t_Tweener.duration = p_rDuration;
        t_Tweener.enabled = false;
        return t_Tweener;
    }

    /// <summary>
    /// A widget that starts hidden, with the tween that fades it in when played forward.
    /// </summary>
    public static TweenAlpha twFadeIn( GameObject p_Object, float p_rDuration )
    {
        p_Object.AddComponent<UIWidget>( ).alpha = 0f;
        TweenAlpha t_Fade = twAdd<TweenAlpha>( p_Object, p_rDuration );
        t_Fade.from = 0f;
        t_Fade.to = 1f;
        return t_Fade;
    }

    public static AudioClip clipNew( string p_strName, float p_rLength = 0.5f )
    {
        return new AudioClip( p_strName, p_rLength );
    }
}

// Stand-in for NGUI's rectangles and widgets: UIRect, UIWidget, UIPanel, UILabel, UISprite,
// UISpriteData, UI2DSprite and UITexture. They hold what is set on them; nothing is drawn.
using UnityEngine;

/// <summary>
/// Something with an alpha that tweens and visibility read: a widget or a panel.
/// </summary>
public abstract class UIRect : MonoBehaviour
{
    public class AnchorPoint
    {
        public Transform target;
    }

    public abstract float alpha { get; set; }

    public Transform cachedTransform { get { return transform; } }
}

public class UIWidget : UIRect
{
    public enum AspectRatioSource
    {
        Free,
        BasedOnWidth,
        BasedOnHeight
    }

    [SerializeField] private Color m_Color = new Color( 1f, 1f, 1f, 1f );

    public int width = 100;

    public int height = 100;

    public float aspectRatio = 1f;

    public AspectRatioSource keepAspectRatio;

    public AnchorPoint bottomAnchor = new AnchorPoint( );

    // The object this widget is stretched over.
    private GameObject m_AnchorTarget;

    public Color color
    {
        get { return m_Color; }
        set { m_Color = value; }
    }

    public override float alpha
    {
        get { return m_Color.a; }
        set { m_Color.a = value; }
    }

    public void SetAnchor( GameObject p_Target )
    {
        m_AnchorTarget = p_Target;
    }
}

public class UIPanel : UIRect
{
    [SerializeField] private float m_rAlpha = 1f;

    public override float alpha
    {
        get { return m_rAlpha; }
        set { m_rAlpha = value; }
    }
}

public class UILabel : UIWidget
{
    public string text = string.Empty;
}

public class UISpriteData
{
    public int width;
    public int height;
    public int paddingLeft;
    public int paddingRight;
    public int paddingTop;
    public int paddingBottom;
}

public class UISprite : UIWidget
{
    public string spriteName;

    /// <summary>
    /// The sprite's size in the atlas; with no atlas here it is the widget's size, unpadded.
    /// </summary>
    public UISpriteData GetAtlasSprite( )
    {
        return new UISpriteData { width = width, height = height };
    }
}

public class UI2DSprite : UIWidget
{
    public Sprite sprite2D;
}

public class UITexture : UIWidget
{
    public Texture mainTexture;
}

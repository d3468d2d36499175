// Stand-in for NGUI's widgets, panels and roots: labels, sprites, textures and panels keep the values
// set on them (colour, alpha, size, depth, text, sprite name); nothing is drawn.
using UnityEngine;

public abstract class UIRect : MonoBehaviour
{
    public abstract float alpha { get; set; }
}

public class UIWidget : UIRect
{
    [SerializeField]
    protected Color mColor = Color.white;
    [SerializeField]
    protected int mWidth = 100;
    [SerializeField]
    protected int mHeight = 100;
    [SerializeField]
    protected int mDepth;

    public Color color
    {
        get { return mColor; }
        set { mColor = value; }
    }

    public override float alpha
    {
        get { return mColor.a; }
        set { mColor.a = value; }
    }

    public int width
    {
        get { return mWidth; }
        set { mWidth = value; }
    }

    public int height
    {
        get { return mHeight; }
        set { mHeight = value; }
    }

    public int depth
    {
        get { return mDepth; }
        set { mDepth = value; }
    }
}

public class UILabel : UIWidget
{
    [SerializeField]
    string mText = string.Empty;
    [SerializeField]
    bool mApplyGradient;
    [SerializeField]
    Color mGradientTop = Color.white;
    [SerializeField]
    Color mGradientBottom = new Color(0.7f, 0.7f, 0.7f);

    public string text
    {
        get { return mText; }
        set { mText = value ?? string.Empty; }
    }

    public bool applyGradient
    {
        get { return mApplyGradient; }
        set { mApplyGradient = value; }
    }

    public Color gradientTop
    {
        get { return mGradientTop; }
        set { mGradientTop = value; }
    }

    public Color gradientBottom
    {
        get { return mGradientBottom; }
        set { mGradientBottom = value; }
    }
}

public class UISprite : UIWidget
{
    [SerializeField]
    string mSpriteName = string.Empty;
    [SerializeField]
    float mFillAmount = 1f;

    public string spriteName
    {
        get { return mSpriteName; }
        set { mSpriteName = value; }
    }

    public float fillAmount
    {
        get { return mFillAmount; }
        set { mFillAmount = Mathf.Clamp01(value); }
    }
}

public class UITexture : UIWidget
{
    [SerializeField]
    Texture mTexture;

    public Texture mainTexture
    {
        get { return mTexture; }
        set { mTexture = value; }
    }
}

public class UIPanel : UIRect
{
    [SerializeField]
    float mAlpha = 1f;
    [SerializeField]
    int mDepth;
    [SerializeField]
    Vector4 mClipRegion;

    public override float alpha
    {
        get { return mAlpha; }
        set { mAlpha = Mathf.Clamp01(value); }
    }

    public int depth
    {
        get { return mDepth; }
        set { mDepth = value; }
    }

    /// <summary>The clip area: centre (x, y) and size (z, w); a scroll view's content overflows its size.</summary>
    public Vector4 baseClipRegion
    {
        get { return mClipRegion; }
        set { mClipRegion = value; }
    }
}

public class UIRoot : MonoBehaviour
{
}

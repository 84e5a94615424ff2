// Stand-in for NGUI (UIBasicSprite, UISprite, UITexture, UILabel, INGUIAtlas, UIAtlas, UISpriteData): the widgets that
// show a sprite, a texture or a text keep what the scripts set (names, atlas, texture, text, font, effect); none is drawn.
using System.Collections.Generic;
using UnityEngine;

public abstract class UIBasicSprite : UIWidget
{
    public enum Type { Simple, Sliced, Tiled, Filled, Advanced }

    [SerializeField] protected Type mType = Type.Simple;
    [SerializeField] protected float mFillAmount = 1f;

    public virtual Type type { get => mType; set { if (mType != value) { mType = value; MarkAsChanged(); } } }

    public float fillAmount
    {
        get => mFillAmount;
        set { float v = Mathf.Clamp01(value); if (mFillAmount != v) { mFillAmount = v; MarkAsChanged(); } }
    }
}

public class UISprite : UIBasicSprite
{
    [SerializeField] UnityEngine.Object mAtlas;
    [SerializeField] string mSpriteName;
    public float saturation = 1f;

    public INGUIAtlas atlas
    {
        get => mAtlas as INGUIAtlas;
        // Only the reference is stored in this stub, unlike NGUI's UISprite, which takes the
        // atlas's first sprite when no sprite name is set.
        set { if (!ReferenceEquals(atlas, value)) { mAtlas = value as UnityEngine.Object; MarkAsChanged(); } }
    }

    public string spriteName
    {
        get => mSpriteName;
        set { if (mSpriteName != value) { mSpriteName = value; MarkAsChanged(); } }
    }
}

public class UITexture : UIBasicSprite
{
    [SerializeField] Texture mTexture;
    [SerializeField] Rect mRect = new Rect(0f, 0f, 1f, 1f);

    public override Texture mainTexture
    {
        get => mTexture != null ? mTexture : base.mainTexture;
        set { if (mTexture != value) { mTexture = value; MarkAsChanged(); } }
    }

    public Rect uvRect { get => mRect; set { if (mRect != value) { mRect = value; MarkAsChanged(); } } }
}

public class UILabel : UIWidget
{
    public enum Effect { None, Shadow, Outline, Outline8 }
    public enum Overflow { ShrinkContent, ClampContent, ResizeFreely, ResizeHeight }

    [SerializeField] string mText = "";
    [SerializeField] Font mTrueTypeFont;
    [SerializeField] int mFontSize = 16;
    [SerializeField] Effect mEffectStyle = Effect.None;
    [SerializeField] Color mEffectColor = Color.black;
    [SerializeField] Vector2 mEffectDistance = Vector2.one;
    [SerializeField] NGUIText.Alignment mAlignment = NGUIText.Alignment.Automatic;
    [SerializeField] bool mApplyGradient;
    [SerializeField] Color mGradientTop = Color.white;
    [SerializeField] Color mGradientBottom = new Color(0.7f, 0.7f, 0.7f);

    public string text
    {
        get => mText;
        // The widget keeps its size whatever the text, unlike NGUI's UILabel, whose ResizeFreely
        // and ResizeHeight overflow modes resize it to fit.
        set { value ??= ""; if (mText != value) { mText = value; MarkAsChanged(); } }
    }

    // The text as printed: nothing wraps or clips here, so it is the text itself.
    public string processedText => mText;

    public Font trueTypeFont { get => mTrueTypeFont; set { if (mTrueTypeFont != value) { mTrueTypeFont = value; MarkAsChanged(); } } }
    public int fontSize { get => mFontSize; set { value = Mathf.Clamp(value, 0, 256); if (mFontSize != value) { mFontSize = value; MarkAsChanged(); } } }
    public Effect effectStyle { get => mEffectStyle; set { if (mEffectStyle != value) { mEffectStyle = value; MarkAsChanged(); } } }
    public Color effectColor { get => mEffectColor; set { if (mEffectColor != value) { mEffectColor = value; MarkAsChanged(); } } }
    public Vector2 effectDistance { get => mEffectDistance; set { if (mEffectDistance != value) { mEffectDistance = value; MarkAsChanged(); } } }
    public NGUIText.Alignment alignment { get => mAlignment; set { if (mAlignment != value) { mAlignment = value; MarkAsChanged(); } } }
    public bool applyGradient { get => mApplyGradient; set { if (mApplyGradient != value) { mApplyGradient = value; MarkAsChanged(); } } }
    public Color gradientTop { get => mGradientTop; set { if (mGradientTop != value) { mGradientTop = value; MarkAsChanged(); } } }
    public Color gradientBottom { get => mGradientBottom; set { if (mGradientBottom != value) { mGradientBottom = value; MarkAsChanged(); } } }
}

public interface INGUIAtlas
{
    List<UISpriteData> spriteList { get; }
    UISpriteData GetSprite(string name);
}

public class UIAtlas : MonoBehaviour, INGUIAtlas
{
    [SerializeField] List<UISpriteData> mSprites = new List<UISpriteData>();

    public List<UISpriteData> spriteList => mSprites;

    public UISpriteData GetSprite(string name)
    {
        if (string.IsNullOrEmpty(name)) return null;
        foreach (UISpriteData s in mSprites) if (s.name == name) return s;
        return null;
    }
}

[System.Serializable]
public class UISpriteData
{
    public string name = "Sprite";
    public int x, y, width, height;
}

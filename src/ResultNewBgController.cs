/*
 * Colors a serialized list of line widgets for the result page, using either a fixed color per
 * game mode or a color the caller passes in. Both public setters first store the color in a cache
 * struct and then apply it to every entry of mLines. The cached value can be read back through
 * GetColorCache.
 */
using BrireRel;
using System.Collections.Generic;
using UnityEngine;

public class ResultNewBgController : BrireRel.ViewBase
{
    /// <summary>
    /// Because this is a struct, GetColorCache hands out a copy, and changing that copy does not
    /// alter mColorCache.
    /// </summary>
    public struct ResultPageBgColorCache
    {
        public Color32 BgLineColor;

        public ResultPageBgColorCache(GAMEPLAYMODE playMode)
        {
            // CHUNJIE and CHUNJIE_LAST share one color, and RouGe, HELLTTRAVEL and any mode not
            // listed fall back to red. Color values are converted implicitly to Color32, so
            // Color.red becomes (255, 0, 0, 255).
            switch (playMode)
            {
                case GAMEPLAYMODE.LIGHT:
                    BgLineColor = new Color32(254, 214, 102, 255);
                    break;
                case GAMEPLAYMODE.DARK:
                    BgLineColor = new Color32(193,193,193,255);
                    break;
                case GAMEPLAYMODE.TRAVEL:
                    BgLineColor = new Color32(255, 192, 0, 255);
                    break;
                case GAMEPLAYMODE.JINXEVENT:
                    BgLineColor = new Color32(0, 230, 255, 255);
                    break;
                case GAMEPLAYMODE.CHUNJIE:
                    BgLineColor = new Color32(165, 126, 255, 255);
                    break;
                case GAMEPLAYMODE.CHUNJIE_LAST:
                    BgLineColor = new Color32(165, 126, 255, 255);
                    break;
                case GAMEPLAYMODE.RouGe:
                    BgLineColor = Color.red;
                    break;
                case GAMEPLAYMODE.EASYTTRAVEL:
                    BgLineColor = new Color32(205, 255, 0, 255);
                    break;
                case GAMEPLAYMODE.HELLTTRAVEL:
                    BgLineColor = Color.red;
                    break;
                case GAMEPLAYMODE.JINBI_EVENT:
                    BgLineColor = Color.yellow;
                    break;
                default:
                    BgLineColor = Color.red;
                    break;
            }
        }

        public ResultPageBgColorCache(Color32 color)
        {
            BgLineColor = color;
        }
    }

    [SerializeField]
    private List<UIWidget> mLines;

    /// <summary>
    /// Until a setter runs, this holds the struct's default, a color with all channels 0.
    /// </summary>
    ResultPageBgColorCache mColorCache;

    public void SetResultBgColor(GAMEPLAYMODE playMode)
    {
        mColorCache = new ResultPageBgColorCache(playMode);
        SetResultBgColor();
    }
    public void SetResultBgColor(Color32 color)
    {
        mColorCache = new ResultPageBgColorCache(color);
        SetResultBgColor();
    }

    /// <summary>
    /// Applies whatever is cached, so both public overloads set mColorCache before calling this. A
    /// null list is skipped, and every entry is passed to SetColorEx as it is.
    /// </summary>
    void SetResultBgColor()
    {
        if (mLines != null)
        {
            for (int i = 0; i < mLines.Count; i++)
            {
                UIViewEx.SetColorEx(mLines[i], mColorCache.BgLineColor, false);
            }
        }
    }

    void ShaderMainColor(Renderer mesh, string property, Color32 color)
    {
        var _Mat = mesh.material;
        if (_Mat.HasProperty(property))
        {
            _Mat.SetColor(property, color);
        }
    }

    /// <summary>
    /// Returns the color last applied, or the default if no setter has run yet.
    /// </summary>
    public ResultPageBgColorCache GetColorCache()
    {
        return mColorCache;
    }
}

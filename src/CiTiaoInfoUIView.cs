/*
 * Shows one entry row from a ZBCTConfig: the star level, the JiaChengCount value as text, and the
 * unlock tag, with the text turned grey when the entry is locked.
 */
using BrireRel;
using UnityEngine;

public class CiTiaoInfoUIView : ViewBase
{
    [SerializeField]
    private UILabelModel_Int starCount;
    
    [SerializeField]
    private UILabel ciTiaoInfo;
    
    [SerializeField]
    private GameObject unlockTag;
    
    private Color32 unlockColor = Color.white;
    /// <summary>
    /// Opaque mid grey used for the info text while the entry is locked; unlocked text uses white.
    /// </summary>
    private Color32 lockColor = new Color32(150, 150, 150, 255);
    
    public void SetCiTiaoInfo(ZBCTConfig config, bool isUnlock)
    {
        // The formatter puts an "x" before the number, so StarLevel 3 is shown as "x3".
        starCount.SetValue(config.StarLevel, x => $"x{x}");
        ciTiaoInfo.SetTextEx($"{config.JiaChengCount}");
        ciTiaoInfo.SetColorEx(isUnlock ? unlockColor : lockColor);
        unlockTag.SetActiveEx(isUnlock);
    }

    public void SetStarCount(int count)
    {
        starCount.SetValue(count, x => $"x{x}");
    }
}

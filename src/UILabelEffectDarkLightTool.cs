/*
 * Applies one of three serialized UILabelEffectData values to the target label for the current
 * mode, with Color mode reusing the light value unless useLightModeForColor is off.
 */
using BrireRel;
using UnityEngine;

public class UILabelEffectDarkLightTool : DarkLightTool<UILabelEffectData>
{
    [SerializeField]
    private UILabel target;

    protected override void OnDarkLightModeChange(UIColorType colorType)
    {
        var _curMode = colorType switch
        {
            UIColorType.Dark => darkMode,
            UIColorType.Light => lightMode,
            UIColorType.Color => useLightModeForColor ? lightMode : colorMode,
        };
        target.SetLabelEffect(_curMode);
    }
}

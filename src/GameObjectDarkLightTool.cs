/*
 * Shows the GameObject matching the current mode by first hiding all three, then activating the
 * one the switch picks.
 */
using BrireRel;
using UnityEngine;

/// <summary>
/// 单独的GameObject变色组件
/// </summary>
public class GameObjectDarkLightTool : DarkLightTool<GameObject>
{
    protected override void OnDarkLightModeChange(UIColorType isDark)
    {
        darkMode.SetActive(false);
        lightMode.SetActive(false);
        colorMode.SetActiveEx(false);
        switch (isDark)
        {
            case UIColorType.Dark:
                darkMode.SetActive(true);
                break;
            case UIColorType.Light:
                lightMode.SetActive(true);
                break;
            case UIColorType.Color:
                // In Color mode the light object stands in unless useLightModeForColor is turned
                // off.
                if (useLightModeForColor)
                    lightMode.SetActive(true);
                else
                    colorMode.SetActiveEx(true);
                break;
        }
    }
}

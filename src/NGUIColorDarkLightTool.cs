/*
 * Tints one NGUI widget with the color set for the current mode. When changeEffect is on and the
 * widget is a UILabel, it also applies the serialized effect style, color and distance.
 */
using BrireRel;
using UnityEngine;

public class NGUIColorDarkLightTool : DarkLightTool
{
    [SerializeField]
    private UIWidget target;
    [SerializeField]
    private Color32 darkMode = Color.black, lightMode = Color.white, colorMode = Color.white;
    [SerializeField]
    private bool changeEffect;
    [SerializeField]
    private UILabel.Effect effectStyle;
    [SerializeField]
    private Color32 effectColor = Color.black;
    [SerializeField]
    private Vector2 effectDistance;

    protected override void OnDarkLightModeChange(UIColorType isDark)
    {
        if (target == null)
        {
            // Falls back to the widget on this GameObject when none was assigned.
            target = GetComponent<UIWidget>();
        }
        Color32 _curMode = isDark switch
        {
            UIColorType.Dark => darkMode,
            UIColorType.Light => lightMode,
            UIColorType.Color => useLightModeForColor ? lightMode : colorMode,
        };
        target.SetColorEx(_curMode);
        if (changeEffect)
        {
            // The pattern checks for a real null; the second test uses Unity's overloaded
            // comparison, which also rejects a destroyed label.
            if (target is UILabel curLabel && curLabel != null)
            {
                curLabel.effectStyle = effectStyle;
                curLabel.effectColor = effectColor;
                curLabel.effectDistance = effectDistance;
            }
        }
    }
}

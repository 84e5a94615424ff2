/*
 * Shows one selectable face-editing item: SetOnChoose toggles the highlight and check-mark objects
 * together, and SetLuFeiIcon sets the sprite by name.
 */
using BrireRel;
using UnityEngine;

public class NewbieNieLianItemUIView : ViewBase
{
    [SerializeField]
    private UISprite sprIcon;

    [SerializeField]
    private GameObject gobjChoose;

    [SerializeField]
    private GameObject gobjGou;

    public void SetOnChoose(bool onChoose)
    {
        gobjChoose.SetActiveEx(onChoose);
        gobjGou.SetActiveEx(onChoose);
    }

    public void SetLuFeiIcon(string iconName)
    {
        sprIcon.SetSpriteNameEx(iconName);
    }
}

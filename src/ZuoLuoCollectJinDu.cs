/*
 * Progress bar view that adds a type icon, set by sprite name, and a get button that can be shown
 * or hidden, both through UIViewEx helpers.
 */
using BrireRel;
using Newtonsoft.Json;
using UnityEngine;

public class ZuoLuoCollectJinDu : UIJinDuTiaoView
{
    [SerializeField] private UISprite TypeIcon;
    
    [SerializeField] private GameObject GetButton;
    
    public void SetTypeIcon(string spriteName)
    {
        UIViewEx.SetSpriteNameEx(TypeIcon,spriteName);
    }
    
    public void ShowGetButton(bool show)
    {
        UIViewEx.SetActiveEx(GetButton,show);
    }
}

using Main;
using MythCard.Core.Combat.Data;
using AutoData;
using OurGame.GamingStates;
using BrireRel;
using BrireRel.Analytics;
using Newtonsoft.Json;
using CardGame.NonCombat;
using GLib.NewUI;
using NewUI;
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

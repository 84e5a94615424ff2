/*
 * Shows collection progress for the five ZuoLuo entries with ids 206 to 210. Each time the view is
 * shown, it reads whether each entry is owned. An owned entry's sprite is tinted white and its
 * matching effect object turned on; an unowned entry is tinted grey. Nothing is cached, so the
 * view reflects the data service at the moment of showing.
 */
using BrireRel;
using Newtonsoft.Json;
using UnityEngine;

public class IconZuoLuoCollectJinDu : ViewBase
{
    [SerializeField] private UISprite Bai;
    [SerializeField] private UISprite Lv;
    [SerializeField] private UISprite Lan;
    [SerializeField] private UISprite Zi;
    [SerializeField] private UISprite Jin;

    [SerializeField] private GameObject vfxWhite;
    [SerializeField] private GameObject vfxGreen;
    [SerializeField] private GameObject vfxBlue;
    [SerializeField] private GameObject vfxPurple;
    [SerializeField] private GameObject vfxGold;
    
    [SerializeField] private GameObject GetButton;
    
    private Color Own = Color.white;
    /// <summary>
    /// Grey at 116 of 255 per channel with full alpha, marking entries not yet owned.
    /// </summary>
    private Color NotOwn = new Color32(116, 116, 116, 255);

    private ZuoLuoManager dataService => JinxServiceFactory.SharedJinxServiceFactory().GetZuoLuoDataService();
    
    public override void DoShow()
    {
        base.DoShow();
        // These locals share names with the sprite fields, so the assignments below need this. to
        // reach the fields.
        var White = dataService.GetZuoLuoData(206).IsOwnForSort;
        var Lv = dataService.GetZuoLuoData(207).IsOwnForSort;
        var Lan = dataService.GetZuoLuoData(208).IsOwnForSort;
        var Zi = dataService.GetZuoLuoData(209).IsOwnForSort;
        var Jin = dataService.GetZuoLuoData(210).IsOwnForSort;
        
        this.Bai.color = White ? Own : NotOwn;
        this.Lv.color = Lv ? Own : NotOwn;
        this.Lan.color = Lan ? Own : NotOwn;
        this.Zi.color = Zi ? Own : NotOwn;
        this.Jin.color = Jin ? Own : NotOwn;
        
        UIViewEx.SetActiveEx(vfxWhite,White);
        UIViewEx.SetActiveEx(vfxGreen,Lv);
        UIViewEx.SetActiveEx(vfxBlue,Lan);
        UIViewEx.SetActiveEx(vfxPurple,Zi);
        UIViewEx.SetActiveEx(vfxGold,Jin);
        
        // The get button appears only when all five entries are owned.
        UIViewEx.SetActiveEx(GetButton,White && Lv && Lan && Zi && Jin);
    }
}

/*
 * Displays one tool slot: its icon, count label, attribute icon, up and down indicators, and a
 * guide highlight. The count setter greys the slot out when it is empty, and it remembers the
 * icon's first-seen color so that color can be restored later.
 */
using BrireRel;
using UnityEngine;

public class HolidayBossToolItem : ViewBase
{
    //无物品的字体颜色
    private Color32 NoItemIconColor = new Color32(132, 132, 132, 255);
    //最原始的物品的字体颜色
    private Color32? sprItemIconYuanColor = null;
    
    [SerializeField] private UISprite sprItemIcon;
    [SerializeField] private UISprite sprShuxingIcon;
    [SerializeField] private UILabel labItemCount;
    [SerializeField] private UISprite gobjAtkUp;
    [SerializeField] private UISprite gobjAtkDown;
    [SerializeField] private GameObject GuideQuanQuan;
    public void SetItemIcon(string sprName)
    {
        sprItemIcon.SetSpriteNameEx(sprName);
    }

    private void SetItemColor(Color32 color)
    {
        sprItemIcon.color = color;
        labItemCount.color = color;
        sprShuxingIcon.color = color;
    }
    
    public void SetAtkUpColor(Color32 color)
    {
        gobjAtkUp.SetColorEx(color, false);
    }

    public void SetAtkDownColor(Color32 color)
    {
        gobjAtkDown.SetColorEx(color, false);
    }
    public void SetLabCount(int count)
    {
        labItemCount.SetTextEx(count);
        // The icon's color is captured on the first count update, before any grey has been
        // applied, and later calls reuse it.
        if (sprItemIconYuanColor == null)
        {
            sprItemIconYuanColor = sprItemIcon.color;
        }
        // Counts of zero or below tint the icon, count and attribute icon grey. For example, 0
        // gives (132,132,132), while 3 restores the captured color.
        if (count > 0)
        {
            SetItemColor(sprItemIconYuanColor.Value);
        }
        else
        {
            SetItemColor(NoItemIconColor);
        }
    }

    public void ShowGobjAtkUp(bool show)
    {
        this.gobjAtkUp.SetActiveEx<UISprite>(show);
    }
    public void ShowGameAtkDown(bool show)
    {
        this.gobjAtkDown.SetActiveEx<UISprite>(show);
    }

    public void ShowGuideQuanQuan(bool show)
    {
        this.GuideQuanQuan.SetActiveEx(show);
    }
}

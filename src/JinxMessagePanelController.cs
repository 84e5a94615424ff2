/*
 * Exposes setters that write text and colour onto serialized labels and a background sprite, plus
 * a show/hide switch for the new tag, so the view model can fill a message row.
 */
using BrireRel;
using UnityEngine;

public class JinxMessagePanelController : ViewBase
{
    public UILabel Title;
    public UILabel timeInfo;
    public GameObject NEW;
    public UISprite Bg;


    protected override void DoInitialize()
    {
        base.DoInitialize();
    }

    public void SetbgColor(Color newcolor)
    {
        Bg.color = newcolor;
    }

    public void SetTitleLab(string _str)
    {
        Title.text = _str;
    }

    public void SetTitleColor(Color _newcolor)
    {
        Title.color = _newcolor;
    }

    public void SettimeInfoLab(string _str)
    {
        timeInfo.text = _str;
    }

    public void SettimeInfoColor(Color _newcolor)
    {
        timeInfo.color = _newcolor;
    }


    /// <summary>
    /// Called directly by the view model's RefreshItem with the unread flag.
    /// </summary>
    public void ShowNewTag(bool show) => NEW.SetActiveEx(show);
}

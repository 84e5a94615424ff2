/*
 * Shows a clothing trial offer with up to two goods icons and labels, switched between a buy
 * button and a countdown. SetButtonZhuanTai picks the state and stores the callback that ClickTry
 * runs once.
 */
using System;
using Bridge;
using UnityEngine;
using BrireRel;

public class JinxTryClothItem : MonoBehaviour
{
    public UILabel LabGoods1;
    public UILabel LabGoods2;
    public UILabel LabBtPrice;

    public UISprite SprGoodsIcon1;
    public UISprite SprGoodsIcon2;
    public UISprite SprADICON;

    public GameObject GobjBuy;
    public GameObject GobjTimeinfo;

    public DaoJishiTool TimeTool;

    public Action ClickBuyButtonCallBack2;


    public void SetGoodsIcon1(string Spirname)
    {
        SetSprite(SprGoodsIcon1, Spirname);
    }

    public void SetGoodsIcon2(string Spirname)
    {
        SetSprite(SprGoodsIcon2, Spirname);
    }

    /// <summary>
    /// Hides the icon's parent, so the whole second slot disappears along with the icon.
    /// </summary>
    public void SetGoodsIcon2ParentShow(bool _isShow)
    {
        if (SprGoodsIcon2 != null)
        {
            SprGoodsIcon2.transform.parent.gameObject.SetActive(_isShow);
        }
    }

    public void SetSprite(UISprite _uisprite, string Spirname)
    {
        if (_uisprite != null)
        {
            _uisprite.spriteName = Spirname;
        }
    }

    public void SetLabGoods1(string text)
    {
        SetUIlabel(LabGoods1, text);
    }

    public void SetLabGoods2(string text)
    {
        SetUIlabel(LabGoods2, text);
    }

    public void SetUIlabel(UILabel _uiLabel, string text)
    {
        if (_uiLabel != null)
        {
            _uiLabel.text = text;
        }
    }

    /// <summary>
    /// isTry true shows the time info and hides the buy button. Each call replaces the stored
    /// callback.
    /// </summary>
    public void SetButtonZhuanTai(bool isTry, Action _CallBack)
    {
        GobjBuy.SetActive(!isTry);
        GobjTimeinfo.SetActive(isTry);

        ClickBuyButtonCallBack2 = _CallBack;
    }

    /// <summary>
    /// The countdown starts before its object is made visible.
    /// </summary>
    public void SetTimeInfo(DateTime _endtime)
    {
        TimeTool.StartRefreshDaoJiShi(_endtime);
        TimeTool.gameObject.SetActive(true);
    }

    /// <summary>
    /// The callback is cleared after it runs, so further clicks do nothing until SetButtonZhuanTai
    /// stores a new one.
    /// </summary>
    private void ClickTry()
    {
        if (ClickBuyButtonCallBack2 != null)
        {
            ClickBuyButtonCallBack2.Invoke();
            ClickBuyButtonCallBack2 = null;
        }
    }

    private void SetNoAD()
    {
        SprADICON.gameObject.SetActive(false);
    }
}

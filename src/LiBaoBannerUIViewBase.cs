/*
 * Unity view for a sale banner: the view model pushes in the name, discount label, countdown,
 * weapon quality and the prices of three buy buttons (ZhiGou, DianQuan, DouZuan).
 * SetBuyButtonStatus leaves exactly one buy button visible. The DianQuan and ZhiGou setters do
 * nothing when their button is not assigned.
 */
using System;
using UnityEngine;
using BrireRel;

public class LiBaoBannerUIViewBase : ViewBase
{
    [SerializeField] DaoJishiTool DaoJiShi;
    [SerializeField] UILabel labZeKou;
    [SerializeField] UILabel labName;
    [SerializeField] GameObject gobjZheKou;

    /// <summary>
    /// Protected so that derived banner views can reach the ZhiGou and DianQuan buttons directly.
    /// </summary>
    [SerializeField] protected BuyButtonUIView ZhiGouBuyBtn;
    [SerializeField] protected BuyButtonUIView DianQuanBuyBtn;

    [SerializeField] UILabel labWeaponQuality;
    [SerializeField] BuyButtonUIView DouZuanBuyBtn;

    public void SetWeaponQuality(ItemPinJie itemPinJie)
    {
        labWeaponQuality.SetPinJieLabel(itemPinJie);
    }
    public void SetLabZeKou(string price)
    {
        labZeKou.SetTextEx(price);
    }
    public void SetLabName(string price)
    {
        labName.SetTextEx(price);
    }
    /// <summary>
    /// The component is enabled before the countdown starts and the object is activated after it.
    /// timeOutCallBack is passed on to the countdown tool unchanged.
    /// </summary>
    public void SetDaoJiShi(DateTime endTime, Action timeOutCallBack)
    {
        DaoJiShi.enabled = true;
        DaoJiShi.StartRefreshDaoJiShi(endTime, timeOutCallBack);
        DaoJiShi.SetActiveEx(true);
    }
    /// <summary>
    /// Writes _TintColor on sharedMaterial, so every renderer using that material asset changes
    /// colour. A null target is skipped.
    /// </summary>
    void SetMeshColor(MeshRenderer target, Color32 color)
    {
        if (target != null)
        {
            target.sharedMaterial.SetColor(Shader.PropertyToID("_TintColor"), color);
        }
    }
    public void ShowZheKou(bool show)
    {
        gobjZheKou.SetActiveEx(show);
    }

    public void SetLabDouZuanPrice(string price)
    {
        DouZuanBuyBtn.SetLabPrice(price);
    }
    public void SetLabYuanJiaDouZuanPrice(string price)
    {
        DouZuanBuyBtn.SetLabYuanJia(price);
    }
    public void ShowGobjDouZuanYuanJia(bool show)
    {
        DouZuanBuyBtn.ShowGobjYuanJia(show);
    }
    /// <summary>
    /// 设置购买方式为点券还是钻石
    /// </summary>
    public void SetBuyButtonStatus(bool canUseDianQuan, bool canUseDouZuan)
    {
        if (canUseDianQuan)
        {
            DianQuanBuyBtn.SetActiveEx(true);
            ZhiGouBuyBtn.SetActiveEx(false);
            DouZuanBuyBtn.SetActiveEx(false);
        }
        else
        {
            DianQuanBuyBtn.SetActiveEx(false);
            ZhiGouBuyBtn.SetActiveEx(!canUseDouZuan);
            DouZuanBuyBtn.SetActiveEx(canUseDouZuan);
        }
    }
    public void SetDianQuanPrice(string jiage)
    {
        if (DianQuanBuyBtn != null)
        {
            DianQuanBuyBtn.SetLabPrice(jiage);
        }
    }
    public void SetZhiGouPrice(string jiage)
    {
        if (ZhiGouBuyBtn != null)
        {
            ZhiGouBuyBtn.SetLabPrice(jiage);
        }
    }
    public void SetDianQuanYuanjia(string yuanjia)
    {
        if (DianQuanBuyBtn != null)
        {
            DianQuanBuyBtn.SetLabYuanJia(yuanjia);
        }
    }
    public void SetZhiGouYuanjia(string yuanjia)
    {
        if (ZhiGouBuyBtn != null)
        {
            ZhiGouBuyBtn.SetLabYuanJia(yuanjia);
        }
    }
    public void ShowDianQuanYuanjia(bool _isShow)
    {
        if (DianQuanBuyBtn != null)
        {
            DianQuanBuyBtn.ShowGobjYuanJia(_isShow);
        }
    }
    public void ShowZhiGouYuanjia(bool _isShow)
    {
        if (ZhiGouBuyBtn != null)
        {
            ZhiGouBuyBtn.ShowGobjYuanJia(_isShow);
        }
    }
}

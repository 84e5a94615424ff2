/*
 * Holds four tab views, binds a click callback to each, marks one as chosen for a given PageType,
 * toggles each tab's red point, and can trigger the boss tab's click.
 */
using BrireRel;
using UnityEngine;

public class JXDGYeQianManager : MonoBehaviour
{
    [SerializeField] private YeQianUIView yuLanYeQian;
    [SerializeField] private YeQianUIView bossYeQian;
    [SerializeField] private YeQianUIView saleYeQian;
    [SerializeField] private YeQianUIView duiHuanYeQian;
    [SerializeField] private GameObject yeQianParent;

    /// <summary>
    /// All four parameters share the type System.Action, so argument order alone decides the
    /// binding: preview, boss, sale, then exchange.
    /// </summary>
    public void IniteYeQianManager(System.Action clickYuLanCB, System.Action clickBossCB, System.Action clickSaleCB, System.Action clickDuHuanCB)
    {
        yuLanYeQian.SetClickCB(clickYuLanCB);
        bossYeQian.SetClickCB(clickBossCB);
        saleYeQian.SetClickCB(clickSaleCB);
        duiHuanYeQian.SetClickCB(clickDuHuanCB);
    }

    /// <summary>
    /// Every tab is updated, so only the tab matching target stays chosen; a PageType matching none
    /// of the four leaves all tabs unchosen.
    /// </summary>
    public void ChangeYeQian(PageType target)
    {
        yuLanYeQian.SetYeQianOnChoose(target == PageType.YuLan);
        bossYeQian.SetYeQianOnChoose(target == PageType.Boss);
        duiHuanYeQian.SetYeQianOnChoose(target == PageType.DuiHuan);
        saleYeQian.SetYeQianOnChoose(target == PageType.Sale);
    }

    /// <summary>
    /// 开关玩家角色页的按钮红点
    /// </summary>
    public void SetYuLanYeRedPoint(bool isShow)
    {
        yuLanYeQian.SetNeedShowRedPoint(isShow);
    }

    /// <summary>
    /// 开关挑战页的按钮红点
    /// </summary>
    public void SetBossYeQianRedPoint(bool isShow)
    {
        bossYeQian.SetNeedShowRedPoint(isShow);
    }

    public void SetDuiHuanQianRedPoint(bool isShow)
    {
        duiHuanYeQian.SetNeedShowRedPoint(isShow);
    }

    public void SetSaleQianRedPoint(bool isShow)
    {
        saleYeQian.SetNeedShowRedPoint(isShow);
    }

    /// <summary>
    /// Goes through the boss tab's ClickDo rather than calling ChangeYeQian directly.
    /// </summary>
    public void InitEnterBossPage()
    {
        bossYeQian.ClickDo();
    }
}

/*
 * Builds five skill item children under this object and then drives them as a group.
 * InitJiNengManager loads them one after another from prefab paths. It configures each with a
 * skill type, a guide state and the caller's onHuoBiBuZu callback. OnCloseEvent and
 * RigisterGuideEvent forward to all five items. They must run only after initialization has
 * finished, because the fields stay null until then.
 */
using System;
using System.Threading.Tasks;
using UnityEngine;

public class XunBaoJiNengManager : MonoBehaviour {
    private XunBaoJiNengItemUIViewModel MiaoAJiNeng;
    private XunBaoJiNengItemUIViewModel YuPuJiNeng;
    private XunBaoJiNengItemUIViewModel TiLiJiNeng;
    private XunBaoJiNengItemUIViewModel ShangYeJiNeng;
    private XunBaoJiNengItemUIViewModel CangKuJiNeng;

    /// <summary>
    /// Each await finishes before the next child is created, so the children are always added in
    /// this fixed order.
    /// </summary>
    public async Task InitJiNengManager(Action onHuoBiBuZu) {
        MiaoAJiNeng = await ViewBaseEx.AddChildEx<XunBaoJiNengItemUIViewModel>(transform, "PrimitiveObjects/BigEvent/XunBao/MiaoAJiNeng");
        MiaoAJiNeng.SetJiNengItem(XunBaoJiNengType.ChanNeng, XunBaoEventGuideState.GuideMaoMao, onHuoBiBuZu);
        YuPuJiNeng = await ViewBaseEx.AddChildEx<XunBaoJiNengItemUIViewModel>(transform, "PrimitiveObjects/BigEvent/XunBao/YuPuJiNeng");
        YuPuJiNeng.SetJiNengItem(XunBaoJiNengType.YuPu, XunBaoEventGuideState.GuideXiangZiJiNeng, onHuoBiBuZu);
        TiLiJiNeng = await ViewBaseEx.AddChildEx<XunBaoJiNengItemUIViewModel>(transform, "PrimitiveObjects/BigEvent/XunBao/TiLiJiNeng");
        TiLiJiNeng.SetJiNengItem(XunBaoJiNengType.ShiChang, XunBaoEventGuideState.GuideFuMo, onHuoBiBuZu);
        ShangYeJiNeng = await ViewBaseEx.AddChildEx<XunBaoJiNengItemUIViewModel>(transform, "PrimitiveObjects/BigEvent/XunBao/ShangYeJiNeng");
        ShangYeJiNeng.SetJiNengItem(XunBaoJiNengType.ShangYe, XunBaoEventGuideState.GuideYuPuJiNeng, onHuoBiBuZu);
        CangKuJiNeng = await ViewBaseEx.AddChildEx<XunBaoJiNengItemUIViewModel>(transform, "PrimitiveObjects/BigEvent/XunBao/CangKuJiNeng");
        CangKuJiNeng.SetJiNengItem(XunBaoJiNengType.CangKu, XunBaoEventGuideState.GuideXiangZi, onHuoBiBuZu);

        // This is set only after all five children exist, so the UIGrid lays out the full set in
        // one pass rather than a partial list.
        transform.GetComponent<UIGrid>().repositionNow = true;
    }

    public void OnCloseEvent() {
        MiaoAJiNeng.OnCloseEvent();
        YuPuJiNeng.OnCloseEvent();
        TiLiJiNeng.OnCloseEvent();
        ShangYeJiNeng.OnCloseEvent();
        CangKuJiNeng.OnCloseEvent();
    }

    public void RigisterGuideEvent() {
        MiaoAJiNeng.RigisterGuideEvent();
        YuPuJiNeng.RigisterGuideEvent();
        TiLiJiNeng.RigisterGuideEvent();
        ShangYeJiNeng.RigisterGuideEvent();
        CangKuJiNeng.RigisterGuideEvent();
    }
}

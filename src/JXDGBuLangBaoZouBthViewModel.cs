/*
 * Controls a button whose availability comes from CanStartBuLang and is forced off once
 * IsEndBattle reports true. Update polls CanStartBuLang every frame. While the button is
 * unavailable, Update writes the decoded passTimesMI to the countdown label; once it is available,
 * Update runs a full refresh. A click puts the manager into the BaoZou mode, refreshes the view,
 * then invokes the caller's action.
 */
using UnityEngine;
using BrireRel;

[RequireComponent(typeof(JXDGBuLangBaoZouBthView))]
public class JXDGBuLangBaoZouBthViewModel : ViewModeBase<JXDGBuLangBaoZouBthView>
{

    private bool isStartDaoJiShi=false;

    private System.Action ClickBuLangCB;

    private JXDGDataLoginManager curJXDGDataLoginManager
    {
        get
        {
            return JinxServiceFactory.SharedJinxServiceFactory().GetJXDGDataLoginManager();
        }
    }

    /// <summary>
    /// Filled through the out parameter of each CanStartBuLang call, then decoded as a long for the
    /// label.
    /// </summary>
    private string passTimesMI;
    public void IniteClickCB(System.Action ClickDo)
    {
        this.ClickBuLangCB = ClickDo;
    }

    public override void AutoRefreshData()
    {
        base.AutoRefreshData();

        bool canStartBuLang = curJXDGDataLoginManager.CanStartBuLang(out passTimesMI);
        if (curJXDGDataLoginManager.IsEndBattle())
        {
            canStartBuLang = false;
        }

        mUIView.ShowBuLangState(canStartBuLang);
    }

    private void Update()
    {
        // This check leaves out IsEndBattle, but the AutoRefreshData call below applies it before
        // setting the button state.
        bool canStartBuLang = curJXDGDataLoginManager.CanStartBuLang(out passTimesMI);
        if (canStartBuLang)
        {
            AutoRefreshData();
        }
        else
        {
            mUIView.SetDaoJiShiLab(FaLaoHuHang.JieFaLaoChang(passTimesMI));
        }
    }

    private void ClickStartBaoZouBth()
    {
        // The mode is set first so the refresh reads the updated state.
        curJXDGDataLoginManager.SetStartBaoZouModel();
        AutoRefreshData();
        ClickBuLangCB?.Invoke();
    }
}

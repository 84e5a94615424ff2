/*
 * Base view model for a monster's health bar and level, reading the current boss data and
 * remaining health from the data manager. Subclasses can override the two health refresh methods.
 */
using UnityEngine;
using BrireRel;

public class JXDGMonsterXueLevelInfoBaseViewModel : ViewModeBase<JXDGMonsterXueLevelInfoView>
{
    protected JXDGDataLoginManager curJXDGDataLoginManager
    {
        get
        {
            return JinxServiceFactory.SharedJinxServiceFactory().GetJXDGDataLoginManager();
        }
    }

    /// <summary>
    /// The level reaches the view only through this property, whose event OnInite binds to
    /// SetMonsterLevel.
    /// </summary>
    protected BindableProperty<int> curLevel = new BindableProperty<int>(true, 0);
    protected int MaxBlood
    {
        get
        {
            // Read on every access, so it follows whichever boss is current.
            return FaLaoHuHang.JieFaLaoZheng(curJXDGDataLoginManager.GetCurBossConfigData().BossHp);
        }
    }

    protected override void OnInite()
    {
        curLevel.AddEvent(mUIView.SetMonsterLevel, -1, false);
    }

    protected override void OnRest()
    {

    }

    /// <summary>
    /// 给挂机界面刷新怪物血量UI状态的
    /// </summary>
    public override void AutoRefreshData()
    {
        base.AutoRefreshData();
        // Health is pushed before the level is updated.
        RefreshMonsterBlood();

        JXDGBossData curBoss = curJXDGDataLoginManager.GetCurBossConfigData();
        curLevel.Value = FaLaoHuHang.JieFaLaoZheng(curBoss.BossLevel);
    }

    public virtual void RefreshMonsterBlood()
    {
        mUIView.SetMonsterXueLiang(FaLaoHuHang.JieFaLaoZheng(curJXDGDataLoginManager.GetGuaJiGuaiLeftHP()), MaxBlood);
    }

    public virtual void RefreshNewMonsterBloodUI()
    {
        JXDGBossData curBoss = curJXDGDataLoginManager.GetCurBossConfigData();
        // Asks the manager to refresh the remaining health and updates the level, but pushes no
        // health to the view; RefreshMonsterBlood does that.
        curJXDGDataLoginManager.RefreshCurGuaiLeftHp();
        curLevel.Value = FaLaoHuHang.JieFaLaoZheng(curBoss.BossLevel);
    }

}

/*
 * An item that shows how many of one Yu kind were earned offline, with an icon, a count label and
 * a background that is on only when the count is above zero. The count is held in a bindable
 * property whose changes redraw the view. Unlocking follows YuPu skill level changes.
 */
using UnityEngine;

public class XunBaoLiXianShouYiItemUIView : XunBaoYuItemUIView {
}

[RequireComponent(typeof(XunBaoLiXianShouYiItemUIView))]
public class XunBaoLiXianShouYiItemUIViewModel : XunBaoYuItemUIViewModel<XunBaoLiXianShouYiItemUIView> {
    private BindableProperty<int> mLiXianYuCount = new BindableProperty<int>(true, 0);

    public void InitItem(XunBaoYuConfig config) {
        curConfig = config;
        mUIView.SetYuIcon(config.YuBiaoShi);
        dataManager.RegisterJiNengLevelEvent(XunBaoJiNengType.YuPu, OnChangeYuPuLevel);
        mLiXianYuCount.AddEvent(SetYuCount);
    }

    private void SetYuCount(int count) {
        mUIView.SetYuCount("x" + NumberUtil.GetUnitString(count));
        mUIView.SetBgState(count > 0);
    }

    public void AddYuCount(int addCount) {
        mLiXianYuCount.Value += addCount;
    }

    public void ClearYuCount() {
        mLiXianYuCount.Value = 0;
    }

    private void OnChangeYuPuLevel(XunBaoJiNengConfig config) {
        // Once unlocked, the item stays unlocked. Otherwise the level from
        // FaLaoHuHang.JieFaLaoZheng is compared with the config's UnlockLevel.
        if (isUnlcok.Value) {
            return;
        }
        int jiNengLevel = FaLaoHuHang.JieFaLaoZheng(config.NowLevelValue);
        isUnlcok.Value = curConfig.UnlockLevel <= jiNengLevel;
    }
}

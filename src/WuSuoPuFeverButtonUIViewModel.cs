/*
 * Decides whether fever can start. AutoRefreshData compares the decoded server time with the
 * decoded next-open time and writes the result to a bindable bool, which InitFeverBtn linked to
 * the view. While waiting, a countdown to the open time calls AutoRefreshData again when it ends.
 */
using System;
using BrireRel;
using UnityEngine;

[RequireComponent(typeof(WuSuoPuFeverButtonUIView))]
public class WuSuoPuFeverButtonUIViewModel : ViewModeBase<WuSuoPuFeverButtonUIView> {
    private BindableProperty<bool> mCanStartFever = new BindableProperty<bool>(true, false);
    private BindableProperty<bool> showGuide = new BindableProperty<bool>(true, false);
    private WuSuoPuDataManager dataManager {
        get {
            return JinxServiceFactory.SharedJinxServiceFactory().GetWuSuoPuDataManager();
        }
    }

    public void InitFeverBtn() {
        showGuide.AddEvent(mUIView.ShowGobjGuideQuanQuan, -1, true);
        mCanStartFever.AddEvent(mUIView.SetFeverState, -1, true);
    }

    public override void AutoRefreshData() {
        base.AutoRefreshData();
        // Both times are decoded from their stored forms into ticks before the comparison.
        DateTime nextCanOpenTime = new DateTime(FaLaoHuHang.JieFaLaoChang(dataManager.GetNextFeverCanOpenTime(false)));
        DateTime curtime = new DateTime(FaLaoHuHang.JieFaLaoChang(JinxServerTimeServiceImpl.SharedJinxServerTimeService.GetCurSvDateTime()));
        if (curtime >= nextCanOpenTime) {
            mCanStartFever.Value = true;
        } else {
            var longTime = curtime.Ticks - nextCanOpenTime.Ticks;
            // Ticks are 100 ns, so 10,000,000 is one second. With 0.5 s left, the button already
            // counts as ready and no countdown starts. With 5 s left, a countdown to the open time
            // is started.
            bool tempb = -longTime < 10000000;
            mCanStartFever.Value = tempb;
            if (!tempb) {
                mUIView.SetDaoJiShi(nextCanOpenTime, AutoRefreshData);
            }
        }
    }

    public void ShowGuide(bool show) {
        showGuide.Value = show;
    }
}

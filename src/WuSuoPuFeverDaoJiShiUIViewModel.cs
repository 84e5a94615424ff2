/*
 * Runs the fever-mode countdown. RefreshFeverDaoJiShi reads the time left until the decoded fever
 * end and stores the decoded keep time as the bar's maximum. It then starts the base countdown
 * with FeverModeEnd as its finish action and refreshes the ten button. Pausing here also pauses
 * the ten button, while the ten button's ad callbacks pause and resume this countdown.
 * AutoRefreshData fills the slider with the remaining milliseconds divided by the maximum.
 */
using System;
using BrireRel;
using UnityEngine;

[RequireComponent(typeof(WuSuoPuFeverDaoJiShiUIView))]
public class WuSuoPuFeverDaoJiShiUIViewModel : DaoJiShiBaseViewModel<WuSuoPuFeverDaoJiShiUIView> {
    [SerializeField]
    private WuSuoPuFeverTenButtonUIViewModel tenButton;
    private WuSuoPuDataManager dataManager {
        get {
            return JinxServiceFactory.SharedJinxServiceFactory().GetWuSuoPuDataManager();
        }
    }

    private long _CurCurMaxHaoMiaoTimesKey;
    private long _CurCurMaxHaoMiaoTimes;
    /// <summary>
    /// Stored XOR-ed with a random key from 0 to 65535, together with an MD5 of the stored value.
    /// The getter throws when the hash no longer matches, so the fields must only be written
    /// through the setter.
    /// </summary>
    private long CurMaxHaoMiaoTimes {
        get {
            if (!_md5_CurMaxHaoMiaoTimes.Equals(Core.Kernel.Cipher.MD5Ex.encrypt(_CurCurMaxHaoMiaoTimes)))
                throw new Exception("== memory is changed,内存被修改了 ==");
            return _CurCurMaxHaoMiaoTimes ^ _CurCurMaxHaoMiaoTimesKey;
        }
        set {
            _CurCurMaxHaoMiaoTimesKey = UnityEngine.Random.Range(0, 65535);
            _CurCurMaxHaoMiaoTimes = value ^ _CurCurMaxHaoMiaoTimesKey;
            _md5_CurMaxHaoMiaoTimes = Core.Kernel.Cipher.MD5Ex.encrypt(_CurCurMaxHaoMiaoTimes);
        }
    }
    private string _md5_CurMaxHaoMiaoTimes = "";

    protected override void OnInite() {
        base.OnInite();
        // Gives the guarded value a key and a matching hash before the getter is used.
        CurMaxHaoMiaoTimes = 0;
    }

    public void InitTenBtn(Action onStartWatchAd, Action onFinishWatchAd, Action<bool> onChangeTenState) {
        tenButton.InitTenBtn(() => {
            onStartWatchAd?.Invoke();
            // Calls the base method so that only this countdown pauses, because the override would
            // also pause the ten button.
            base.SetDaoJiShiIsPause(true);
        }, () => {
            onFinishWatchAd?.Invoke();
            base.SetDaoJiShiIsPause(false);
        }, onChangeTenState);



    }

    public override void SetDaoJiShiIsPause(bool PisPause) {
        base.SetDaoJiShiIsPause(PisPause);
        tenButton.PauseDaoJiShi(PisPause);
    }

    public void RefreshFeverDaoJiShi() {
        Inite();

        long curtime = FaLaoHuHang.JieFaLaoChang(JinxServerTimeServiceImpl.SharedJinxServerTimeService.GetCurSvDateTime());
        var DateEndTime = new DateTime(FaLaoHuHang.JieFaLaoChang(dataManager.GetFeverEndTime(false)));
        // Dividing the tick difference by 10,000 gives milliseconds. For example, 30 s left is
        // 300,000,000 ticks, so total is 30000. An end time already past gives 0.
        long total = (DateEndTime.Ticks - curtime) / 10000;
        if (total <= 0) {
            total = 0;
        }


        // The bar's maximum is the full keep time, while the countdown runs over the time left. A
        // refresh with 20000 of 30000 ms left therefore starts the bar at about 0.67.
        CurMaxHaoMiaoTimes = FaLaoHuHang.JieFaLaoChang(dataManager.GetFeverKeepTime());
        IniteDaoJiShi(total, FeverModeEnd);

        sw.Reset();
        StartDaoJiShi();
        tenButton.AutoRefreshData();
    }

    private void FeverModeEnd() {
        dataManager.FeverModeEnd(true);
    }

    public override void AutoRefreshData() {
        base.AutoRefreshData();
        // For example, 15000 ms left out of a 30000 ms keep time sets the slider to 0.5.
        mUIView.SetDaoJiShiJinDu(Convert.ToSingle((double)CurLeftHaoMiaoTimes / (double)CurMaxHaoMiaoTimes));
    }
}

/*
 * View model for the Ten button. AutoRefreshData compares server time with the Ten end time and
 * the next open time, sets whether the button can start, and schedules a countdown that calls it
 * again. mCanStart is bound to the view's SetTenState in InitTenBtn, so that call should come
 * before any refresh. OnChangeWuSuoPuGuaJiState moves the button off screen during Fever and
 * triggers a refresh on Ten.
 */
using System;
using BrireRel;
using UnityEngine;

[RequireComponent(typeof(WuSuoPuTenButtonUIView))]
public class WuSuoPuTenButtonUIViewModel : ViewModeBase<WuSuoPuTenButtonUIView>
{
    [SerializeField] private Transform BtnPa;
    [SerializeField] private Transform BtnPaPa;
    private BindableProperty<bool> mCanStart = new BindableProperty<bool>(true, false);
    private WuSuoPuDataManager dataManager => JinxServiceFactory.SharedJinxServiceFactory().GetWuSuoPuDataManager();
    public void InitTenBtn()
    {
        mCanStart.AddEvent(mUIView.SetTenState);
    }

    public override void AutoRefreshData()
    {
        base.AutoRefreshData();
        // This resets the outer parent on each refresh, so only the branch with no next open time
        // leaves it off screen.
        BtnPaPa.localPosition = Vector3.zero;
        DateTime endTime = new DateTime(dataManager.GetTenEndTime(false).JieFaLaoChang());
        DateTime curTime = new DateTime(JinxServerTimeServiceImpl.SharedJinxServerTimeService.GetCurSvDateTime().JieFaLaoChang());
        // Once the end time is reached, the next open time decides the state. Before that, Ten is
        // still running.
        if (curTime >= endTime)
        {
            if (dataManager.GetNextTenCanOpenTime(false, out var nextTime))
            {
                DateTime canStartTime = new DateTime(nextTime.JieFaLaoChang());

                if (curTime >= canStartTime)
                {
                    mCanStart.Value = true;
                }
                else
                {
                    var k = curTime.Ticks - canStartTime.Ticks;
                    // One second is 10,000,000 ticks, so the button counts as startable when the
                    // open time is less than one second away. For example, 0.4 s ahead gives k of
                    // -4,000,000, which is accepted.
                    mCanStart.Value = -k < 10000000;
                    if (!mCanStart.Value)
                        mUIView.SetDaoJiShi(canStartTime.AddSeconds(1f), AutoRefreshData);
                }
            }
            else
            {
                mCanStart.Value = false;
                // With no next open time, the countdown runs to the server's GetNextDate, and the
                // outer parent is moved off screen.
                mUIView.SetDaoJiShi(JinxServerTimeServiceImpl.SharedJinxServerTimeService.GetNextDate(), AutoRefreshData);
                BtnPaPa.localPosition = new Vector3(2000, 0, 0);
            }           
        }
        else
        {
            mCanStart.Value = false;
            // While Ten is running, the countdown targets one second past its end. It then calls
            // TenModeEnd before refreshing.
            mUIView.SetDaoJiShi(endTime.AddSeconds(1f), () =>
            {
                dataManager.TenModeEnd();
                AutoRefreshData();
            });
        }
    }

    public void OnChangeWuSuoPuGuaJiState(WuSuoPuGuaJiState guaJiState)
    {
        switch (guaJiState)
        {
            case WuSuoPuGuaJiState.Fever:
                BtnPa.localPosition = new Vector3(2000, 0, 0);
                break;
            case WuSuoPuGuaJiState.Ten:
                BtnPa.localPosition = Vector3.zero;
                AutoRefreshData();
                break;
            // Every GuaJi state other than Fever and Ten shows the button without a refresh.
            default:
                BtnPa.localPosition = Vector3.zero;
                break;
        }
    }
}

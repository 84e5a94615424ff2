/*
 * Daily-task battle list that, on its first refresh, sets a countdown to the next server date
 * whose expiry refreshes the list again if the daily tasks rolled over; Start and Stop pass
 * through to the countdown.
 */
using UnityEngine;
using BrireRel;
public class LeiLiBattleDailyRenWuLieBiao : LeiLiBattleRenWuLieBiaoBase<LeiLiBattleRenWuItemUIViewModel>
{
    [SerializeField]
    private DaoJiShiBaseViewModel daoJiShi;
    private bool isInitDaoJiShi;
    public override void RefreshRenWuList()
    {
        base.RefreshRenWuList();
        if (!isInitDaoJiShi)
        {
            // The flag is set before IniteDaoJiShi, so the refresh from the callback does not
            // register a second countdown.
            isInitDaoJiShi = true;
            daoJiShi.IniteDaoJiShi(JinxServerTimeServiceImpl.SharedJinxServerTimeService.GetNextDate(), delegate ()
            {
                if (dataManager.CheckisAfterDayRefreshDailyRenWu())
                {
                    RefreshRenWuList();
                }
            });

        }
    }

    public void StartDaoJiShi()
    {
        daoJiShi.StartDaoJiShi();
    }

    public void StopDaoJiShi()
    {
        daoJiShi.CloseDaoJiShi();
    }

    protected override string ItemModelPathName
    {
        get
        {
            return "UI/LeiLi/~~LeiliBattleRenwuDay";
        }
    }
}

/*
 * Wraps one serialized DaoJishiTool and passes it an end time with a finish callback, a pause
 * flag, or extra time given in haoMiao.
 */
using System;

public class XunBaoLimitDaoJiShi : BrireRel.ViewBase
{
    [UnityEngine.SerializeField]
    private DaoJishiTool daoJiShiTool;

    public void SetDaoJiShi(DateTime endTime, Action onFinish)
    {
        if (this.daoJiShiTool != null)
        {
            // The component is enabled and its object activated around the start call, so a tool
            // left disabled or hidden still runs and shows.
            this.daoJiShiTool.enabled = true;
            this.daoJiShiTool.StartRefreshDaoJiShi(endTime, onFinish);
            this.daoJiShiTool.gameObject.SetActive(true);
        }
    }

    public void PauseDaoJiShi(bool pause)
    {
        daoJiShiTool.Pause(pause);
    }

    public void AddEndTime(long haoMiao)
    {
        daoJiShiTool.AddEndTime(haoMiao);
    }
}

/*
 * Decides whether a previous time-limited cumulative top-up event left rewards to claim, by
 * comparing the current event from QiaoYeBiManager with a stored record split into an event name
 * and end-time ticks. Only when the stored name differs from the current one are the stored tiers
 * scanned. If a reached tier is still unclaimed, it spawns DianQuanXianShiLeiChongLingQuWindow
 * under this object and returns true. Otherwise it records the current event, clears the stored
 * event data and returns false. Awake must run before callers use InstanceManager.
 */
using System.Collections.Generic;
using System;
using UnityEngine;

public class DianQuanXianShiLeiChongLingQuManager : MonoBehaviour
{
    public static DianQuanXianShiLeiChongLingQuManager InstanceManager;

    /// <summary>
    /// 挂在图集时调用，用于单例
    /// </summary>
    private void Awake()
    {
        // The most recently awakened instance replaces any earlier one in the static field.
        InstanceManager = this;
    }

    private QiaoYeBiManager mManager
    {
        // Resolved again on every access, so it follows whichever manager the service factory
        // currently returns.
        get { return JinxServiceFactory.SharedJinxServiceFactory().GetCurQiaoGeBiManager(); }
    }



    /// <summary>
    /// 检查是否需要有限时累充可领取，有穿父物体窗口，没有返回false
    /// </summary>
    /// <param name="onCloseWindow"></param>
    /// <returns></returns>
    public bool CheckQiaoYeXianShiLeiChong(Action onCloseWindow)
    {
        QiaoYeXianShiLeiChongBaseData data = mManager.GetCurXianShiLeiChongBaseData();

        if (data != null)
        {
            string eventInfo = mManager.GetCurXianShiLeiChongEventName();
            // With no stored record, the current event is saved and nothing is shown, even if old
            // progress data exists.
            if (string.IsNullOrEmpty(eventInfo))
            {//没有历史记录,写入数据，我只是替你存了下，这钱领不领与 我何干
                mManager.SetCurXianShiLeiChongEventName(data.EventName, data.EndTime.Ticks);
                return false;
            }
            // Index 0 is compared with the event name, and index 1 is parsed as the stored
            // end-time ticks.
            string[] eventInfoArray = eventInfo.Split(";");
            if (data.EventName == eventInfoArray[0])
            {//在同一个活动，没过期
                // Within the same event, a changed end time only rewrites the stored ticks and no
                // reward check happens.
                if (data.EndTime.Ticks != longTool.Parse(eventInfoArray[1]))
                {
                    mManager.SetCurXianShiLeiChongEventName(data.EventName, data.EndTime.Ticks);
                }
                return false;
            }
            //切换到新的限时累充活动 //检查旧的活动累充
            List<QiaoYeLeiChongData> dianQuanLeiChongDatas = mManager.GetXianShiLeiChongDatas();

            bool hasReward = false;
            // Tiers are scanned in list order, and the scan stops at the first target the progress
            // p1 has not reached. With progress 250 and targets 100, 200, 300, only the first two
            // tiers are checked.
            for (int i = 0; i < dianQuanLeiChongDatas.Count; i++)
            {
                string miyao = mManager.GetXianShiLeiChongJinDuMiYao();
                // Progress and each target are read the same way: the string goes through
                // LianHuaQingWenstr, the key string is removed, and the rest is parsed as an int.
                int p1 = IntTool.Parse(QiaoGeNiuBi.LianHuaQingWenstr(mManager.GetXianShiLeiChongJinDu()).Replace(miyao, "")); ;
                //临时数据未加密
                string tmp1 = QiaoGeNiuBi.LianHuaQingWenstr(dianQuanLeiChongDatas[i].TargetJinDu);
                string interval = mManager.GetDianQuanLeiChongConfigMiYao();
                int p2 = IntTool.Parse(tmp1.Replace(interval, "")); ;
                //大于充值金额无需判断后续
                if (p1 < p2)
                {
                    break;
                }
                string key = mManager.GetXianShiLeiChongIsGotMiYao(dianQuanLeiChongDatas[i].LeiChongId);
                int gotTarget = IntTool.Parse(QiaoGeNiuBi.LianHuaQingWenstr(mManager.GetXianShiLeiChongYiLingQuTarget(dianQuanLeiChongDatas[i].LeiChongId)).Replace(key, ""));
                // A tier counts as claimed only when its stored claimed value equals its target,
                // so a stored 0 against a target of 100 marks an unclaimed reward.
                if (gotTarget != p2)
                {//未领取的有钻石奖励的累充
                    hasReward = true;
                    break;
                }
            }

            if (hasReward)
            {
                // onCloseWindow is handed to the spawned window, which invokes it when it closes.
                this.transform.AddChildEx<DianQuanXianShiLeiChongLingQuWindow>("UI/XianShiLeiLingQuWindow", (obj) =>
                {
                    obj.ShowLingQuWindow(onCloseWindow);
                }, false);
            }
            else
            {
                // Recording the new event before clearing makes the next check take the same-event
                // branch and return false.
                mManager.SetCurXianShiLeiChongEventName(data.EventName, data.EndTime.Ticks);
                mManager.ClearXianShiLeiChongData();
            }

            return hasReward;
        }
        // With no current event, any old data is cleared and nothing is shown.
        mManager.ClearXianShiLeiChongData();
        return false;
    }
}

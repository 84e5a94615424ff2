using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;


/// <summary>
/// 进度条刷新
/// </summary>
public class JinxEventDetailProcess : MonoBehaviour
{
    /// <summary>
    /// 进度条奖励
    /// </summary>
    [SerializeField]
    private GameObject GobjProcessRewardList;
    /// <summary>
    /// 进度条左侧的文字介绍
    /// 左侧的介绍分。几个类型，例如 VIP、关卡、宠物、钥匙等等。
    /// </summary>
    [SerializeField]
    private UILabel LabProcessTypeText;

    /// <summary>
    /// 当前进度文字
    /// </summary>
    [SerializeField]
    private UILabel LabCurSelfProgressText;
    /// <summary>
    /// 进度条左侧的ICOn
    /// </summary>
    [SerializeField]
    private UISprite SprProcessTypeICON;

    /// <summary>
    /// 标线盒子，标线UI是动态生成的，从GameObject.Find 请尽量不要使用
    /// </summary>
    [SerializeField]
    private GameObject GobjMarkList;

    [SerializeField]
    private UISlider SliderProcessTotal;
    /// <summary>
    /// 当前 活动对应的 ID
    /// </summary>
    private int currecteventid;
    /// <summary>
    /// 玩家头像 的 图集
    /// </summary>
    public UIAtlas UserheadICON;

    /// <summary>
    /// 货币图集
    /// </summary>
    public UIAtlas goodsAtlas;

    //进度条终点
    private const float processEndX = 287.8f;
    //进度条的高度
    private const float processY = 203.1f;

    /// <summary>
    /// 是否为昨天
    /// </summary>
    private bool IsYestoday = false;

    private JinxEventService _jinxEventService
    {
        get
        {
            return JinxServiceFactory.SharedJinxServiceFactory().GetJinxEventService();
        }
    }

    /// <summary>
    /// 清理进度条奖励的对象池对象
    /// </summary>
    public void CleanObjectFromPool()
    {
        for (int i = 0; i < GobjProcessRewardList.transform.childCount; i++)
        {
            GobjProcessRewardList.transform.GetChild(i).GetComponent<JinxEventProcessRewardItem>().CleanObj();
        }
    }

    /// <summary>
    /// 刷新进度条
    /// </summary>
    /// <param name="_jinxEventInfo"></param>
    public void RefreshProcessTask(JinxEventInfo _jinxEventInfo,bool IsYestoday,Action onComplete)
    {
        currecteventid = _jinxEventInfo.id;
        this.IsYestoday = IsYestoday;
        IniteProceessItem(_jinxEventInfo, () =>
        {
            //先隐藏进度条上的标记和标记上的奖励。
            for (int i = 0; i < GobjMarkList.transform.childCount; i++)
            {
                GobjMarkList.transform.GetChild(i).gameObject.SetActive(false);
            }
            for (int i = 0; i < GobjProcessRewardList.transform.childCount; i++)
            {
                GobjProcessRewardList.transform.GetChild(i).gameObject.SetActive(false);
            }
            bool IsAllComplete = true;
            int CurIndex = -1;
            bool isComplete = false;
            int CurSelfProcessTypeCount = 0;
            EventResult eventResult = _jinxEventService.GetPlayerEventUserRankInfoById(_jinxEventInfo.id);
            if (eventResult != null)
            {
                CurSelfProcessTypeCount = eventResult.progress;
            }
            string CurProcessTypeIconStr = TaskService.SharedTaskService.GetTaskIconByType(_jinxEventInfo.target_id + "");
            SprProcessTypeICON.spriteName = CurProcessTypeIconStr;
            for (int i = 0; i < _jinxEventInfo.eventLandRankRewardList.Count; i++)
            {
                isComplete = CurSelfProcessTypeCount >= _jinxEventInfo.eventLandRankRewardList[i].mark_count;
                //更新 标记点

                ItemBar CurMarkItem = GobjMarkList.transform.GetChild(i).GetComponent<ItemBar>();
                SetProcessMarkItem(i, _jinxEventInfo, false, CurMarkItem);

                //确定是否 刷新红点 一定要在最后 更新UI 之前
                int taskid = _jinxEventService.GetEventTaskIdByEventId(_jinxEventInfo.id, i);
                TaskService.SharedTaskService.SetTaskIsComplete(taskid, isComplete, _flash: true);
                TaskService.SharedTaskService.SetTaskProgressCurrentCount(taskid, CurSelfProcessTypeCount);

                //确定进度条  大红色进度条
                if (isComplete)
                {
                    CurIndex = i + 1;
                }
                else
                {
                    IsAllComplete = false;
                    TaskService.SharedTaskService.SetTaskIsGetReward(taskid, false);
                }


            }
            //进度条奖励物品的显示
            for (int i = 0; i < _jinxEventInfo.eventLandRankRewardList.Count; i++)
            {
                bool isCurIndex = false;
                if (CurIndex == i + 1 && !IsAllComplete)
                {
                    //判断宝箱是否是下一个目标，并且所有的奖励都 未 完成。
                    isCurIndex = true;
                    ItemBar CurMarkItem = GobjMarkList.transform.GetChild(i).GetComponent<ItemBar>();
                    //更新 标记点
                    SetProcessMarkItem(i, _jinxEventInfo, true, CurMarkItem);

                }
                else
                {
                    isCurIndex = false;
                }

                JinxEventProcessRewardItem CurProcessRewardItem = GobjProcessRewardList.transform.GetChild(i).GetComponent<JinxEventProcessRewardItem>();
                isComplete = CurSelfProcessTypeCount >= _jinxEventInfo.eventLandRankRewardList[i].mark_count;
                SetProcessRewardItem(i, _jinxEventInfo, CurProcessRewardItem, isComplete, isCurIndex);
            }
            LabProcessTypeText.text = _jinxEventInfo.land_rank_des.ToUpper();
            SetJinduTIAO(CurIndex, _jinxEventInfo, IsAllComplete);
            CheckProcessReward();
            if (onComplete != null)
            {
                onComplete();
            }
        });
    }

    /// <summary>
    /// 初始化 进度条 item 不够的话 加载充足 item 过多的话 重置visible
    /// 
    /// </summary>
    void IniteProceessItem(JinxEventInfo _jinxEventInfo,Action onComplete)
    {
        GobjProcessRewardList.transform.AddChildEx("UI/Event/EventProcessReward", _jinxEventInfo.eventLandRankRewardList.Count - GobjProcessRewardList.transform.childCount, delegate (List<GameObject> _gameObjects)
        {
            // 刷新 排列
            GobjProcessRewardList.transform.GetComponent<UIGrid>().repositionNow = true;
            if (onComplete != null)
            {
                onComplete();
            }
        });
    }


    /// <summary>
    /// 设置进度条自身进度
    /// </summary>
    /// <param name="CurIndex">当前玩家所在的  物品index </param>
    /// <param name="_jinxEventInfo">参加的活动</param>
    /// <param name="_isAllComplete">是否所有奖励都完成</param>
    void SetJinduTIAO(int CurIndex, JinxEventInfo _jinxEventInfo, bool _isAllComplete)
    {
        //判断进度条的分母 是否是 最大
        int TiaoJianCount;
        int CurSelfProcessTypeCount;
        EventResult eventResult = _jinxEventService.GetPlayerEventUserRankInfoById(_jinxEventInfo.id);
        //判断分母是啥
        if (CurIndex < _jinxEventInfo.eventLandRankRewardList.Count)
        {
            //如果Tiao mu 没有完成
            if (CurIndex == -1)
            {
                //如果一个都没完成

                TiaoJianCount = _jinxEventInfo.eventLandRankRewardList[0].mark_count;
            }
            else
            {

                TiaoJianCount = _jinxEventInfo.eventLandRankRewardList[CurIndex].mark_count;
            }

        }
        else
        {
            // 如果Tiao mu 都完成了 
            TiaoJianCount = _jinxEventInfo.eventLandRankRewardList[CurIndex - 1].mark_count;
        }

        if (_isAllComplete)
        {
            SliderProcessTotal.value = 1f;
            LabCurSelfProgressText.text = TiaoJianCount.ToString()
                   + " / " + TiaoJianCount.ToString();
            return;
        }
        if (eventResult != null)
        {

            CurSelfProcessTypeCount = eventResult.progress;
        }
        else
        {
            CurSelfProcessTypeCount = 0;
        }
        LabCurSelfProgressText.text = CurSelfProcessTypeCount.ToString()
            + " / " + TiaoJianCount.ToString();

        int maxCount = _jinxEventInfo.eventLandRankRewardList[_jinxEventInfo.eventLandRankRewardList.Count - 1].mark_count;
        var availableProcessCount = CurSelfProcessTypeCount;
        SliderProcessTotal.value = ((float)availableProcessCount) / maxCount;

    }

    /// <summary>
    /// 设置普通进度条奖励
    /// </summary>
    /// <param name="_index"></param>
    /// <param name="_curjinxevent"></param>
    /// <param name="_CurProcessRewardItem"></param>
    /// <param name="_isComplete"></param>
    /// <param name="_isCurIndex"></param>
    void SetProcessRewardItem(int _index, JinxEventInfo _curjinxevent, JinxEventProcessRewardItem _CurProcessRewardItem,bool _isComplete,bool _isCurIndex)
    {
        //设置圆圈内的数字
        _CurProcessRewardItem.SetTagetCount(_curjinxevent.eventLandRankRewardList[_index].mark_count, _isComplete,IsYestoday);
        _CurProcessRewardItem.SetProcessIndexText((_index+1));
        _CurProcessRewardItem.SetProcessSprRewardICON(_curjinxevent.eventLandRankRewardList[_index].trophy_id, UserheadICON, goodsAtlas);
        _CurProcessRewardItem.SetLabRewardCountText(_curjinxevent.eventLandRankRewardList[_index].trophy_count);
        //设置当前选中的圈圈
        //设置当前绿色图片显示
        _CurProcessRewardItem.SetRewardIndexBG( _isCurIndex);

        _CurProcessRewardItem.SetRewardItemBg(_isComplete, IsYestoday);

        _CurProcessRewardItem.gameObject.SetActive(true);
    }


    /// <summary>
    /// 设置标记点属性
    /// </summary>
    /// <param name="_index"></param>
    /// <param name="_curjinxevent"></param>
    /// <param name="_isCurIndex"></param>
    /// <param name="_CurMarkItem"></param>
    void SetProcessMarkItem(int _index, JinxEventInfo _curjinxevent, bool _isCurIndex, ItemBar _CurMarkItem)
    {

        int recordCount = _curjinxevent.eventLandRankRewardList[_curjinxevent.eventLandRankRewardList.Count - 1].mark_count;
        var availableProcessCount = _curjinxevent.eventLandRankRewardList[_index].mark_count;
        float BIlie = (float)availableProcessCount / (float)recordCount;
        _CurMarkItem.transform.localPosition = new Vector3(575.6f * BIlie - processEndX, processY, 0);
        _CurMarkItem.gameObject.SetActive(true);
        _CurMarkItem.gameObject.name = (_index + 1) + "";
        _CurMarkItem.SetMainIntro((_index + 1) + "", Color.white);

        if (_isCurIndex)
        {
            _CurMarkItem.SetItemBg("Player_white_point", new Color(1, 127 / 255f, 0, 1));
        }
        else
        {
            _CurMarkItem.SetItemBg("Player_white_point", new Color(0, 0, 0, 100 / 255f));
        }
    }

    /// <summary>
    /// 打开自己窗口 后（比如右滑 叉或者战斗页面的进度条）
    /// 如果满足条件立马领取奖励！！！
    /// </summary>
    void CheckProcessReward()
    {
        if (!this.gameObject.activeSelf)
        {
            MyButton.isFreeze = false;
            return;
        }
      
        if (_jinxEventService.GetPlayerEventUserRankInfoById(currecteventid) != null)
        {
            StartCoroutine(DelayCheckProcessReward());
        }
    }

    IEnumerator DelayCheckProcessReward()
    {
        MyButton.isFreeze = true;
        yield return new WaitForSeconds(0.5f);
        DelayCheckProcessRewardComplete();
    }

    void DelayCheckProcessRewardComplete()
    {

        var jinxEventInfoById = _jinxEventService.GetJinxEventInfoById(currecteventid);
        var jinxEventInfos = new List<JinxEventInfo>();
        jinxEventInfos.Add(jinxEventInfoById);


#if UNITY_IPHONE
        JinxCommonPopup.jinxCommonPopupInstance.CheckEventProcessPrize(jinxEventInfos);
 #else
        JinxCommonPopup.jinxCommonPopupInstance.CheckEventProcessPrize(jinxEventInfos);
#endif


    }
}

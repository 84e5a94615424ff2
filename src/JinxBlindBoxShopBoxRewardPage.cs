/*
 * Lays out a scrolling preview of blind-box chests. InitPage fetches the chest list from the
 * blind-box service, spawns one title prefab per chest under BoxListParent, and then
 * SetPrizetittle fills each title and stacks it below the previous ones. LastRewardHight is the
 * running vertical offset shared across those calls, so titles must be laid out in child order,
 * and the offset is cleared only in ClosePage.
 */
using System;
using DG.Tweening;
using UnityEngine;
using Object = UnityEngine.Object;


public class JinxBlindBoxShopBoxRewardPage : MonoBehaviour
{
    [SerializeField]
    private Transform BoxListParent;//兑换奖励预览列表父节点
    [SerializeField]
    private UIScrollView Scrollview;
    private Action ClosePageCallBack;//页面关闭回调
    private float LastRewardHight;//界面上一列表的高度
    private BlindBoxServiceImpl m_BlindBoxService => JinxServiceFactory.SharedJinxServiceFactory().GetBlindBoxService();//宝箱数据服务类
    
    public void InitPage()//初始化兑换预览奖励界面
    {
        //宝箱基础信息
        var BlindBoxChestData = m_BlindBoxService.GetJinxBlindBoxChestData(); 
        //创建对应数量的Prefab 挂载在BoxListParent节点下
        ViewBaseEx.AddChildEx(BoxListParent, "PrimitiveObjects/BigEvent/ManghePre/Prizetittle",
            BlindBoxChestData.Count - BoxListParent.childCount, objs =>
            {
                // The callback indexes the chest list by child position, so each child under
                // BoxListParent is paired with the chest at the same index.
                for (int i = 0; i < BoxListParent.childCount; i++)
                {
                    //设置宝箱预览列表
                    SetPrizetittle(BlindBoxChestData[i], i);
                }
            });
    }
    
    public void SetClosePageCallBack(Action CallBack)
    {
        ClosePageCallBack = CallBack;
    }

    public void SetUiPanel()
    {
        Scrollview.ResetPosition();
    } //初始化UiPanel
    
    //初始化宝箱兑换预览列表
    private void SetPrizetittle(BlindBoxChestData data, int Index)
    {
        //挂载坐骑/武器数量
        int WeaponCount = 0;
        for (int i = 0; i < data.BlindBoxRewardList.Count; i++)
        {
            if (data.BlindBoxRewardList[i].reward.rewardType.StartsWith("w")
                || data.BlindBoxRewardList[i].reward.rewardType.StartsWith("W"))
            {
                WeaponCount++;
            }
        }
        //一行物品数
        int RowNumber = 4;
        //物品数 不含次坐骑
        int ItemNumber = (data.BlindBoxRewardList.Count - 1) - WeaponCount;
        int y = ItemNumber % RowNumber;//计算最后一行物品数量
        int x = ( ItemNumber - y ) / RowNumber;//计算总共几行物品
        var tmpComponent = BoxListParent.GetChild(Index).GetComponent<JinxBlindBoxShopBoxRewardPrizeTittle>();//单个宝箱预览Item
        tmpComponent.InitTittle(data);//初始化宝箱预览
        // Each title sits 210 lower per index, plus the summed heights of all earlier titles
        // carried in LastRewardHight.
        BoxListParent.GetChild(Index).localPosition = new Vector3(0, -210 * Index - LastRewardHight, 0);
        // WeaponHight is negative, so each weapon row adds 160. For example, 9 rewards with 1
        // weapon give ItemNumber 7, y = 3 and x = 1, so this title adds 175 * 2 + 160 = 510 to the
        // offset.
        LastRewardHight += (175 * (x+1) )- (WeaponCount * tmpComponent.WeaponHight);//设定界面高度

    }

    private void ClosePage()
    {
        if (ClosePageCallBack != null) //若设有关闭回调，响应回调
        {
            ClosePageCallBack();
            ClosePageCallBack = null;
        }
        LastRewardHight = 0;
        gameObject.SetActive(false);//关闭界面
    }
}

/*
 * Fills one chest preview title. InitTittle shows the 3D model matching the chest level and sets
 * the localized title. It then splits the rewards into weapon entries (reward type beginning with
 * w or W) and ordinary entries, and lays each group out under its own parent. Weapon rows stack
 * downward by WeaponHight, ordinary items sit in a four-column grid, and the ordinary grid is
 * pushed below the weapon rows. The owning reward page reads WeaponHight to size each title.
 */
using System.Collections.Generic;
using UnityEngine;
using Object = UnityEngine.Object;

public class JinxBlindBoxShopBoxRewardPrizeTittle : MonoBehaviour
{
    [SerializeField]
    private GameObject SBox; //S级宝箱
    [SerializeField]
    private GameObject ABox;//A级宝箱
    [SerializeField]
    private GameObject BBox;//B级宝箱
    [SerializeField]
    private GameObject CBox;//C级宝箱
    [SerializeField]
    private GameObject BOXfather;//3D宝箱父节点
    [SerializeField]
    private Transform RewardItemParent;//非武器/坐骑物品父节点
    [SerializeField]
    private Transform WeaponItemParent;//武器/坐骑物品父节点
    [SerializeField]
    private UILabel LabTittle;//宝箱奖励预览Tittle文本
    /// <summary>
    /// The value is negative, so multiplying it by a row index moves entries downward; for example,
    /// the third weapon row (i = 2) lands at y = -320.
    /// </summary>
    public readonly int WeaponHight = -(160);//武器一行的高度
    
    public void InitTittle(BlindBoxChestData data)//初始化宝箱预览title
    {
        ShowCurBox(data.Level);//显示当前宝箱
        SetLabTittle(JinxServiceFactory.SharedJinxServiceFactory().GetQuaviRiaDataService()
            .GetLanguage(data.RewardListTittle));//设置Title
        InitRewardList(data.BlindBoxRewardList);//初始化物品列表
        //背包预览修改宝箱层级
        // 遍历并更改每个子物体的层级到 30
        BOXfather.layer = 30;
        // GetComponentsInChildren also returns BOXfather's own Transform, and this overload
        // includes only active descendants.
        foreach (Transform child in BOXfather.GetComponentsInChildren<Transform>())
        {
            child.gameObject.layer = 30;
        }
    }

    private void ShowCurBox(BlindBoxLevel CurBoxLevel)//显示当前宝箱
    {
        //选中宝箱显示，不选中的隐藏
        ActiveGameObject(SBox, CurBoxLevel == BlindBoxLevel.S);
        // Only the box matching the level stays active; a level other than these four hides all of
        // them.
        ActiveGameObject(ABox, CurBoxLevel == BlindBoxLevel.A);
        ActiveGameObject(BBox, CurBoxLevel == BlindBoxLevel.B);
        ActiveGameObject(CBox, CurBoxLevel == BlindBoxLevel.C);
    }
    private void ActiveGameObject(GameObject target, bool active)//设置节点显示状态
    {
        // A missing inspector reference is skipped instead of raising an error.
        if (target != null)
        {
            target.SetActive(active);
        }
    }
    
    private void SetLabTittle(string text)//设置文本显示
    {
        if (LabTittle != null)
        {
            LabTittle.text = text;
        }
    }
    
    private void InitRewardList(List<BlindBoxRewardData> RewardList)//设置物品列表
    {
        //坐骑列表
        List<BlindBoxRewardData> WrList = new List<BlindBoxRewardData>();
        //普通物品
        List<BlindBoxRewardData> NormalList = new List<BlindBoxRewardData>();
        for (int i = 0; i < RewardList.Count; i++)
        {
            
            if (RewardList[i].reward.rewardType.StartsWith("w")
                || RewardList[i].reward.rewardType.StartsWith("W"))
            {
                WrList.Add(RewardList[i]);
            }
            else
            {
                NormalList.Add(RewardList[i]);
            }
        }
        // Weapons are handled before the ordinary grid is placed, because SetRewardItemParentPos
        // offsets that grid by the weapon count.
        SetWeaponItem(WrList);
        SetOtherItem(NormalList);
        SetRewardItemParentPos(WrList.Count);
    }
    
    
    private void SetWeaponItem(List<BlindBoxRewardData> RewardList)//初始化坐骑列表
    {
        // With no weapons, nothing is spawned or rebound, and the existing children of
        // WeaponItemParent are left as they are.
        if (RewardList.Count > 0)
        {
            ViewBaseEx.AddChildEx(WeaponItemParent, "PrimitiveObjects/BigEvent/ManghePre/WeaponPrize",
                RewardList.Count - WeaponItemParent.childCount, objs =>
                {
                    for (int i = 0; i < WeaponItemParent.childCount; i++)
                    {
                        WeaponItemParent.GetChild(i).GetComponent<JinxBlindBoxShopRewardListWeaponItem>()
                            .IntiItem(RewardList[i]);
                        //设置List
                        WeaponItemParent.GetChild(i).localPosition = new Vector3(0, WeaponHight * i, 0);
                    }
                });
        }
    }
    
    private void SetOtherItem(List<BlindBoxRewardData> RewardList)//初始化奖励物品列表
    {
        ViewBaseEx.AddChildEx(RewardItemParent, "PrimitiveObjects/BigEvent/ManghePre/Prize",
            RewardList.Count - RewardItemParent.childCount, objs =>
            {
                for (int i = 0; i < RewardItemParent.childCount; i++)
                {
                    //初始化奖励物品信息
                    SetPrizetittle(RewardList[i], i);
                }
            });
    }
    

    private void SetPrizetittle(BlindBoxRewardData data, int Index)//根据物品数据设定Item信息
    {
        int countOnLine = 4;//单行物品数
        int onLineIndex = Index % countOnLine;//在第几个
        RewardItemParent.GetChild(Index).GetComponent<JinxBlindBoxShopRewardListNormalItem>().IntiItem(data);
        // Items are placed four per row, 140 apart horizontally and 180 apart vertically. For
        // example, Index 6 gives column 2, row 1 and position (280, -180).
        RewardItemParent.GetChild(Index).localPosition = new Vector3(140 * onLineIndex, -180 * ((Index - onLineIndex) / countOnLine), 0);

    }
    
    private void SetRewardItemParentPos(int WeaponRewardCount)//设置非武器/坐骑物品父节点
    {
        // With no weapons, the grid keeps its prefab position. Otherwise it starts 120 below the
        // weapon rows; for example, two weapons put it at -120 - 320 = -440.
        if (WeaponRewardCount > 0)
        {
            RewardItemParent.localPosition = new Vector3(RewardItemParent.localPosition.x,
                -120+(WeaponHight * WeaponRewardCount), RewardItemParent.localPosition.z);
        }
    }
    
    
}

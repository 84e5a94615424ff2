/*
 * Drives a preview screen. It fills the reward slots from the data manager's item ids and dresses
 * the role model once its controller calls back. It shows or hides the screen by moving it
 * sideways instead of deactivating it, and ShowYuLanManger re-checks ownership each time the
 * screen is shown.
 */
using System.Collections.Generic;
using UnityEngine;

public class ElephontYuLanManager : MonoBehaviour
{
    [SerializeField] private RoleModelControllerBase roleModel;
    [SerializeField] private LinShiAweiXuanZhuan AweiXuanZhuan;
    [SerializeField] private List<ElephontYuLanItemUIViewModel> goodsInfoList;

    private ElephontDataManager dataManager => JinxServiceFactory.SharedJinxServiceFactory().GetElephontDataManager();

    public void InitYuLanManager()
    {
        for (int i = 0; i < goodsInfoList.Count; i++)
        {
            // Slot i takes itemIdList[i] with a count of one, so itemIdList needs at least as many
            // entries as goodsInfoList.
            JinxReward reward = new JinxReward { rewardType = dataManager.itemIdList[i], rewardCount = 1 };
            goodsInfoList[i].SetRewardInfo(reward);
        }
        
        roleModel.InitRoleModelController(RefreshRoleEquip);
    }

    private async void RefreshRoleEquip()
    {
        var shanZhiData =
            JinxServiceFactory.SharedJinxServiceFactory().GetShanZhiDataService().GetShanZhiData(81);
        int roleId = JinxServiceFactory.SharedJinxServiceFactory().GetJinxPlayerService()
            .GetDefaultCharacterID();
        
        // Awaited so the ShanZhi parts are applied before the skin, MeiMao index, weapon and pose
        // are set on top of them.
        await roleModel.SetRoleShanZhi(shanZhiData.PartDataList, roleId, false);
        roleModel.SetRoleSkin("k000", "FD_eyesball0_4", "FD_zui00_1", "FD_yanying00_1", "FD_eyesball0_4");

        MeiMaoControll.SetMeiMaoIndex(2);

        roleModel.SetNotWeapon();
        roleModel.SetAnimationType(CharacterAnimatorType.APose);

        AweiXuanZhuan.Active();
    }

    public void OnCloseEvent()
    {
        MeiMaoControll.ResetMeiMaoIndex();
    }

    /// <summary>
    /// 显示象牙塔预览界面
    /// </summary>
    public void ShowYuLanManger()
    {
        for (int i = 0; i < goodsInfoList.Count; i++)
        {
            goodsInfoList[i].RefreshOwn();
        }

        BrireRel.UIViewEx.SetLocalVector3_X(transform, 0);
    }
    
    /// <summary>
    /// 隐藏象牙塔预览界面
    /// </summary>
    public void HideYuLanManger()
    {
        // Moves the view to x = 10000 rather than disabling it, so the object stays active while
        // hidden.
        BrireRel.UIViewEx.SetLocalVector3_X(transform, 10000);
    }
}

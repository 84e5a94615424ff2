/*
 * Adds equipIsAllDone for bunny bag sales, which subclasses use to hide the buy button. It returns
 * true, and logs an error, when there is no valid user ID. It returns false as soon as any part of
 * ShanZhiData type 3 is not owned. Otherwise it returns true only if the stored e03 pose value,
 * with the user ID removed, equals the pose key.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public abstract class BunnyBagSaleItemUIViewModelBase<T> : BagSaleItemUIViewModelBase<T>
    where T : XiongMaoBagSaleItemUIView
{
    protected bool equipIsAllDone
    {
        get
        {
            var userId = JinxServiceFactory.SharedJinxServiceFactory().GetJinxUserInfoService().GetJinxUserId();
            if (string.IsNullOrEmpty(userId) || userId.Equals("-1"))
            {
                Debug.LogError("代码错误UDERID为空无法加密");
                return true;
            }
            foreach (var item in JinxServiceFactory.SharedJinxServiceFactory().GetShanZhiDataService().GetShanZhiData(3).PartDataList)
            {
                if (!item.IsOwnForSort)
                {
                    return false;
                }
            }
            var poseKey = "Pose_e03";
            var poseEncryKey = FaLaoHuHang.JiaFaLao(poseKey + userId);
            var value = FaLaoHuHang.JieFaLaoZi(JinxServiceFactory.SharedJinxServiceFactory().GetShanZhiDataService().IsGotShanZhiPose(poseEncryKey));
            return value.Replace(userId, "").Equals(poseKey);
        }
    }
}

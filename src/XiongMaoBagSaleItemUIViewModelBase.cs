/*
 * Adds equipIsAllDone, which is true when every part of the XuanZe1 ShanZhi data has IsOwnForSort
 * and the "Pose_e" entry for the user checks out. A missing or "-1" user id also yields true.
 */
using LitJson;

public abstract class XiongMaoBagSaleItemUIViewModelBase<T> : BagSaleItemUIViewModelBase<T> where T : XiongMaoBagSaleItemUIView
{
    protected bool equipIsAllDone
    {
        get
        {
            string userID = JinxServiceFactory.SharedJinxServiceFactory().GetJinxUserInfoService().GetJinxUserId();
            if (string.IsNullOrEmpty(userID) || "-1".Equals(userID))
            {
                UnityEngine.Debug.LogError("代码错误UDERID为空无法加密");
                return true;
            }

            System.Collections.Generic.List<IPartData> partDataList;
            #region 所有部件收集完毕
            partDataList = JinxServiceFactory.SharedJinxServiceFactory().GetShanZhiDataService().GetShanZhiData((int)PanDaZhiFuItemType.XuanZe1).PartDataList;
            // The first part that is not owned ends the check with false; an empty part list
            // passes this step.
            foreach (var item in partDataList)
            {
                if (!item.IsOwnForSort)
                    return false;
            }
            #endregion
            #region 特殊状态也已解锁
            var spriteName = "Pose_e" + (int)PanDaZhiFuItemType.XuanZe1;
            var zhiFuKey = FaLaoHuHang.JiaFaLao(spriteName + userID);
            // The key is JiaFaLao of the sprite name plus user id; IsGotShanZhiPose's answer,
            // after JieFaLaoZi and removal of the user id, must equal the sprite name exactly.
            if (!FaLaoHuHang.JieFaLaoZi(JinxServiceFactory.SharedJinxServiceFactory().GetShanZhiDataService().IsGotShanZhiPose(zhiFuKey)).Replace(userID, "").Equals(spriteName))
                return false;
            #endregion
            return true;
        }
    }
}

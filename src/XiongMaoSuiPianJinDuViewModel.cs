/*
 * Fragment progress bar for one IPartData that also puts the part's model under modelParent.
 * InitData loads the model first and then runs the base refresh. GetRealCount reports the full
 * cost for an owned part and the stored fragment count for any other part.
 */
using LitJson;
using System;

[UnityEngine.RequireComponent(typeof(BrireRel.UIJinDuTiaoView))]
public class XiongMaoSuiPianJinDuViewModel : XiongMaoSuiPianJinDuViewModelBase<IPartData>
{
    [UnityEngine.SerializeField]
    private UnityEngine.Transform modelParent;

    public override bool InitData(IPartData data)
    {
        SetPartModel(data);
        return base.InitData(data);
    }

    protected override int GetRealCount(string UserID)
    {
        int realCount;
        // An owned part reports exactly the needed cost, so the bar shows full and
        // RefreshSuiPianJinDu returns true.
        if (curData.IsOwnForSort)
        {
            realCount = FaLaoHuHang.JieFaLaoZheng(curData.HeChengSuiPianCost);
        }
        else
        {
            // The stored count is the LianHuaQingWenstr result with the user id removed, parsed to
            // an int.
            realCount = IntTool.Parse(QiaoGeNiuBi.LianHuaQingWenstr(dataManager.GetOwnShanZhiPartSuiPianCount(curData)).Replace(UserID, ""));
        }
        return realCount;
    }

    #region 设置部件模型

    private void SetPartModel(IPartData data)
    {
        var prefabPath = data.PartPrefabPath;
        // The plus prefab is used only when PartPlusPrefabPath is not "0", GetShanZhiNeedShowPlus
        // returns a non-empty value, a user id exists and the processed value parses to 7777; any
        // other case keeps PartPrefabPath.
        if (data.PartPlusPrefabPath != "0")
        {
            var showPlus = dataManager.GetShanZhiNeedShowPlus(data);
            if (!string.IsNullOrEmpty(showPlus))
            {
                string userID = JinxServiceFactory.SharedJinxServiceFactory().GetJinxUserInfoService().GetJinxUserId();
                if (!(string.IsNullOrEmpty(userID) | "-1".Equals(userID)))
                {
                    showPlus = QiaoGeNiuBi.LianHuaQingWenstr(showPlus).Replace(userID, "");
                    if (IntTool.Parse(showPlus) == 7777)
                    {
                        prefabPath = data.PartPlusPrefabPath;
                    }
                }
            }
        }
        // Placement happens in the pool callback: FaXing parts use a fixed pose at z -300 and
        // scale 3.6, parts with Locate take its icon position (z forced to -300), angles and
        // scale, and all others get a fixed rotation and scale 300.
        ObjectPool.DefaultObjectPool.GetObjectFromPool(prefabPath, (UnityEngine.GameObject gobj) =>
        {
            gobj.transform.parent = modelParent;
            BrireRel.UIViewEx.SetLayerEx(gobj, 8, true);
            if (data.PartType == ZBPartType.FaXing)
            {
                gobj.transform.localPosition = new UnityEngine.Vector3(0, 0, -300);
                gobj.transform.localEulerAngles = new UnityEngine.Vector3(0, 30, 0);
                gobj.transform.localScale = UnityEngine.Vector3.one * 3.6f;
                return;
            }
            if (data.Locate != null)
            {
                gobj.transform.localPosition = new UnityEngine.Vector3(data.Locate.IconPocation.x, data.Locate.IconPocation.y, -300);
                gobj.transform.localEulerAngles = data.Locate.IconAngles;
                gobj.transform.localScale = data.Locate.IconScale;
                return;
            }
            gobj.transform.localPosition = new UnityEngine.Vector3(0, 0, -300);
            gobj.transform.localEulerAngles = new UnityEngine.Vector3(-73, -180, 33);
            gobj.transform.localScale = UnityEngine.Vector3.one * 300;
            return;
        });
    }

    #endregion
}

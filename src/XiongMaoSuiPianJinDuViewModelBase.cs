/*
 * Base for fragment progress bars. InitData stores curData and refreshes without a tween.
 * RefreshSuiPianJinDu takes the needed count from HeChengSuiPianCost and the current count from
 * the subclass's GetRealCount. It either tweens the bar over 0.2 or sets it directly, and returns
 * whether the current count reaches the need.
 */
using LitJson;

[UnityEngine.RequireComponent(typeof(BrireRel.UIJinDuTiaoView))]
public abstract class XiongMaoSuiPianJinDuViewModelBase<T> : BrireRel.UIJinDuTiaoViewModel  where T : ISuiPianData
{
    protected T curData;

    protected ShanZhiManager dataManager
    {
        get
        {
            return JinxServiceFactory.SharedJinxServiceFactory().GetShanZhiDataService();
        }
    }

    /// <summary>
    /// 设置数据
    /// </summary>
    /// <param name="data"></param>
    public virtual bool InitData(T data)
    {
        curData = data;
        return RefreshSuiPianJinDu(false);
    }

    /// <summary>
    /// 刷新碎片进度
    /// </summary>
    /// <param name="tween"></param>
    public bool RefreshSuiPianJinDu(bool tween)
    {
        string userID = JinxServiceFactory.SharedJinxServiceFactory().GetJinxUserInfoService().GetJinxUserId();
        if (string.IsNullOrEmpty(userID) || "-1".Equals(userID))
        {
            UnityEngine.Debug.LogError("代码错误UDERID为空无法加密");
            // With no user id the bar is left unchanged and true is returned, as if enough
            // fragments were held.
            return true;
        }
        int nedCount = FaLaoHuHang.JieFaLaoZheng(curData.HeChengSuiPianCost);
        var realCount = GetRealCount(userID);
        if (tween)
        {
            TweenValue(realCount, nedCount, 0.2f);
        }
        else
        {
            SetCurValue(realCount, nedCount);
        }
        return realCount >= nedCount;
    }

    protected abstract int GetRealCount(string UserID);
}

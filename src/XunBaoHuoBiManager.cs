/*
 * Keeps four currency labels in step with their data sources. InitHuoBiManager subscribes one
 * setter to QiaoYeBiManager and three setters to the XunBao data manager, and OnCloseEvent removes
 * those same four handlers.
 */
using BrireRel;
using UnityEngine;

public class XunBaoHuoBiManager : MonoBehaviour
{
    /// <summary>
    /// Fetched again from the shared service factory on every access instead of being cached in a
    /// field.
    /// </summary>
    private XunBaoDataManager dataManager
    {
        get { return JinxServiceFactory.SharedJinxServiceFactory().GetXunBaoDataManager(); }
    }
    [SerializeField]
    private UILabel labHuoBiCount;
    [SerializeField]
    private UILabel labBaiMaoBiCount;
    [SerializeField]
    private UILabel labHeiMaoBiCount;
    [SerializeField]
    private UILabel labDianQuanCount;
    
    #region 基础流程
    public void InitHuoBiManager()
    {
        QiaoYeBiManager.RegisterUI2DianJuanCount(SetDianQuanCount, true);
        dataManager.RegisterZhanChangBiCountEvent(SetLabHuoBiCount, -1);
        dataManager.RegisterHeiMaoBiCountEvent(SetLabHeiMaoBiCount, -1);
        dataManager.RegisterBaiMaoBiCountEvent(SetLabBaiMaoBiCount, -1);


    }

    public void OnCloseEvent()
    {
        QiaoYeBiManager.UnregisterUI2DianJuanCount(SetDianQuanCount);
        dataManager.UnregisterZhanChangBiCountEvent(SetLabHuoBiCount);
        dataManager.UnregisterHeiMaoBiCountEvent(SetLabHeiMaoBiCount);
        dataManager.UnregisterBaiMaoBiCountEvent(SetLabBaiMaoBiCount);
    }
    #endregion

    #region 猫币元素更新

    /// <summary>
    /// HuoBi and DianQuan handlers take int while the two MaoBi handlers take long, matching the
    /// events they are registered with.
    /// </summary>
    private void SetLabHuoBiCount(int count)
    {
        labHuoBiCount.SetTextEx(count);
    }
    /// <summary>
    /// Only the HeiMaoBi count goes through NumberUtil.GetUnitString; the other labels get the raw
    /// number.
    /// </summary>
    private void SetLabHeiMaoBiCount(long count)
    {
        labHeiMaoBiCount.SetTextEx(NumberUtil.GetUnitString(count));
    }
    private void SetLabBaiMaoBiCount(long count)
    {
        labBaiMaoBiCount.SetTextEx(count);
    }

    private void SetDianQuanCount(int count)
    {
        labDianQuanCount.SetTextEx(count);
    }
    #endregion

}

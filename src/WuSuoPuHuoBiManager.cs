/*
 * Keeps three currency labels in sync. InitHuoBiManager registers one setter per label with
 * QiaoYeBiManager or the data manager, and OnCloseEvent unregisters the same three setters,
 * pairing with each init call.
 */
using BrireRel;
using UnityEngine;

public class WuSuoPuHuoBiManager : MonoBehaviour
{
    [SerializeField]
    private UILabel labHuoBiCount;

    [SerializeField]
    private UILabel labDuiHuanBiCount;

    [SerializeField]
    private UILabel labDianQuanCount;

    private WuSuoPuDataManager dataManager
    {
        get
        {
            return JinxServiceFactory.SharedJinxServiceFactory().GetWuSuoPuDataManager();
        }
    }

    /// <summary>
    /// Handlers are passed as method groups, which compare equal to the delegates built in
    /// OnCloseEvent, so unregistering can match them.
    /// </summary>
    public void InitHuoBiManager()
    {
        QiaoYeBiManager.RegisterUI2DianJuanCount(SetDianQuanCount, true);
        dataManager.RegisterZhanChangBiCountEvent(SetLabHuoBiCount, -1, true);
        dataManager.RegisterDuiHuanBiCountEvent(SetLabDuiHuanBiCount, -1, true);
    }

    public void OnCloseEvent()
    {
        QiaoYeBiManager.UnregisterUI2DianJuanCount(SetDianQuanCount);
        dataManager.UnregisterZhanChangBiCountEvent(SetLabHuoBiCount);
        dataManager.UnregisterDuiHuanBiCountEvent(SetLabDuiHuanBiCount);
    }

    private void SetLabHuoBiCount(int count)
    {
        labHuoBiCount.SetTextEx(count);
    }

    private void SetLabDuiHuanBiCount(int count)
    {
        labDuiHuanBiCount.SetTextEx(count);
    }

    private void SetDianQuanCount(int count)
    {
        labDianQuanCount.SetTextEx(count);
    }
}

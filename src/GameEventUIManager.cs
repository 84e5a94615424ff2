/*
 * Groups the event ranking view model and the event bonus view model. It shows and hides them
 * together, refreshes only the ranking, passes the fever state to both, and returns the ranking's
 * current display data.
 */
using UnityEngine;

public class GameEventUIManager : MonoBehaviour
{
    [SerializeField]
    private GameEventPaiMingViewModel _curEventMingCiUIVM;
    [SerializeField]
    private GameEventAddtionInfoViewModel _curEvnetAddtionUIVM;



    private void Awake()
    {
        // Both views are hidden before their objects are activated.
        HideEvnetInfo();

        _curEventMingCiUIVM.gameObject.SetActive(true);
        _curEvnetAddtionUIVM.gameObject.SetActive(true);

    }

    public void ShowEvnetInfo()
    {


        _curEventMingCiUIVM.ShowView(true);
        _curEvnetAddtionUIVM.ShowView(true);

    }

    public void HideEvnetInfo()
    {

        _curEventMingCiUIVM.HideView();
        _curEvnetAddtionUIVM.HideView();
    }


    public void RefreshEvnetMingCiUI()
    {
        // Only the ranking refreshes here; the bonus badge is left unchanged.
        _curEventMingCiUIVM.AutoRefreshData();
    }


    /// <summary>
    /// 切换樱花模式和普通模式只是切换活动显示
    /// </summary>
    /// <param name="isInfever"></param>
    public void SetSaiShiUIState(bool isInfever)
    {

        // Both view models get the same fever flag.
        _curEvnetAddtionUIVM.SetEventAdditionInfoUIState(isInfever);
        _curEventMingCiUIVM.SetSaishiPaiMingUIState(isInfever);

    }

    public EventPaiMingJinDuShowInfo GetCurPaiMingShowInfoData()
    {
        return _curEventMingCiUIVM.GetCureEventPaiMingInFor();
    }
}

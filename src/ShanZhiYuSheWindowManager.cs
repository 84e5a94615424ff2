/*
 * Runs the preset window. InitYuSheWindow keeps the manager and fills three rows from the first
 * three preset records. ShowYuShe then opens the window and uses the YueKa state to show either
 * the third row or the buy object. It also routes the Android back button to CloseWindow and has
 * the role model manager move the role model into modelParent. CloseWindow hides the window and
 * calls the callback that ShowYuShe stored.
 */
using BrireRel;
using UnityEngine;

public class ShanZhiYuSheWindowManager : MonoBehaviour
{
    [SerializeField]
    private GameObject gobjWindow;

    [SerializeField]
    private Transform modelParent;

    [SerializeField]
    private ShanZhiYuSheItemListUIViewModel YuSheList1;

    [SerializeField]
    private ShanZhiYuSheItemListUIViewModel YuSheList2;

    [SerializeField]
    private ShanZhiYuSheItemListUIViewModel YuSheList3;

    [SerializeField]
    private GameObject gobjYueKaBuy;

    private ShanZhiManager dataService
    {
        get
        {
            return JinxServiceFactory.SharedJinxServiceFactory().GetShanZhiDataService();
        }
    }

    /// <summary>
    /// Set by each ShowYuShe call. CloseWindow invokes it after hiding the window.
    /// </summary>
    private System.Action mOnCloseWindow;

    private XinZBManager myManager;

    /// <summary>
    /// Reads indexes 0 to 2 directly, so GetYuSheDatas must return at least three entries. This
    /// method must run before ShowYuShe, because ShowYuShe uses myManager.
    /// </summary>
    public void InitYuSheWindow(XinZBManager manager, System.Action<ShanZhiYuSheData> callback)
    {
        myManager = manager;
        var allYuSheData = dataService.GetYuSheDatas();

        YuSheList1.InitYuSheList(allYuSheData[0], callback);
        YuSheList2.InitYuSheList(allYuSheData[1], callback);
        YuSheList3.InitYuSheList(allYuSheData[2], callback);
    }

    private void RefreshYuSheYueKaStatus()
    {
        // Starts at None, so any path that does not reach the config lookup hides the third row.
        var state = YueKaState.None;
        try
        {
            var curYueKaId = JinxServiceFactory.SharedJinxServiceFactory().GetYueKaDataManager().GetCurYiGouMaiYueKaIdWhitoutTimesTiaoJian();
            if (!string.IsNullOrEmpty(curYueKaId))
            {
                var miyao = JinxServiceFactory.SharedJinxServiceFactory().GetYueKaDataManager().GetCurYiGouMaiYueKaIdMiYao();
                // Passes the id through BelsaRo.LianHuaQingWenstr, removes the key and splits the
                // rest on underscores. The first two parts and the config key then form the lookup
                // argument.
                var arr = BelsaRo.LianHuaQingWenstr(curYueKaId).Replace(miyao, "").Split("_");
                // The config state is used only when the last part parses to 753.
                if (IntTool.Parse(arr[arr.Length - 1]) == 753)
                {
                    string configmiyao = JinxServiceFactory.SharedJinxServiceFactory().GetYueKaDataManager().GetConfigMiYao();
                    state = JinxServiceFactory.SharedJinxServiceFactory().GetYueKaDataManager().GetYueKaConfig(BelsaRo.BoJiBan($"{arr[0]}_{arr[1]}{configmiyao}")).State;
                }
            }
        }
        catch (System.Exception)
        {
            // Any exception during decoding, parsing or lookup falls back to None.
            state = YueKaState.None;
        }
        SetYueKaStatus(state);
    }

    public void ShowYuShe(System.Action onCloseWindow)
    {
        mOnCloseWindow = onCloseWindow;
        ShowWindow(true);
        RefreshYuSheYueKaStatus();
        SetAndroidBackBtn();

        myManager.roleModelManager.SetRoleModelToYuShePage(SetRoleModelToYuShePage);
    }

    private void SetAndroidBackBtn()
    {
        AlneNorADManager.SetonClickAndBackBth(CloseWindow);
    }

    public void SetRoleModelToYuShePage(GameObject roleModel)
    {
        // Reparents the model and resets its local position, rotation and scale only when it is
        // not already under modelParent. Repeated calls leave a model already in place as it is.
        if (!roleModel.transform.parent.Equals(modelParent))
        {
            roleModel.transform.parent = modelParent;
            roleModel.transform.localPosition = Vector3.zero;
            roleModel.transform.localEulerAngles = Vector3.zero;
            roleModel.transform.localScale = Vector3.one;

        }
    }

    private void CloseWindow()
    {
        ShowWindow(false);
        mOnCloseWindow?.Invoke();
    }

    public void ShowWindow(bool show)
    {
        gobjWindow.SetActive(show);
    }

    private void ClickBuyYueKa()
    {
        // Gives the popup SetYueKaStatus and SetAndroidBackBtn as callbacks.
        JinxCommonPopup.jinxCommonPopupInstance.ShowYueKaWindow("", SetYueKaStatus, null, SetAndroidBackBtn, null);
    }

    private void SetYueKaStatus(YueKaState state)
    {
        //有月卡显示月永久装备使用
        YuSheList3.SetActiveEx(state != YueKaState.None);
        // The buy object is shown exactly when the third row is hidden.
        gobjYueKaBuy.SetActiveEx(state == YueKaState.None);
    }

}

/*
 * Shows the ten-times mode button in one of two states: ready to start, or counting down. It wraps
 * a countdown tool for the countdown. The view is shown and hidden by moving it rather than by
 * deactivating it.
 */
using UnityEngine;

public class XunBaoFeverTenButtonUIView : BrireRel.ViewBase
{
    #region Variable

    [SerializeField]
    private GameObject gobjCanStart;
    [SerializeField]
    private GameObject gobjOnDaoJiShi;
    [SerializeField]
    private DaoJishiTool onDaoJishiTool;

    #endregion

    #region Prop Public Function

    public void SetTenState(bool isOn)
    {
        // The two objects are always set to opposite states, so exactly one of them is visible.
        gobjCanStart.SetActive(!isOn);
        gobjOnDaoJiShi.SetActive(isOn);
    }

    public void SetOnDaoJiShi(System.DateTime endTime, System.Action onFinish)
    {
        if (onDaoJishiTool != null)
        {
            onDaoJishiTool.enabled = true;
            onDaoJishiTool.StartRefreshDaoJiShi(endTime, onFinish);
            onDaoJishiTool.gameObject.SetActive(true);
        }
    }

    public void PauseDaoJiShi(bool pause)
    {
        // Pausing is forwarded only while the countdown tool is active and enabled.
        if (onDaoJishiTool.isActiveAndEnabled)
        {
            onDaoJishiTool.Pause(pause);
        }
    }

    public override void DoShow()
    {
        transform.localPosition = Vector3.zero;
    }

    public override void DoHide()
    {
        // The view is moved 2000 units along x instead of being deactivated, so its GameObject and
        // components stay active.
        transform.localPosition = new Vector3(2000, 0, 0);
    }

    #endregion
}

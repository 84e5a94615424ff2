/*
 * Presents the fever purchase panel: a diamond cost label, a remaining-uses label, a countdown,
 * and paired game objects where each setter shows one of a pair and hides the other.
 */
using UnityEngine;

public class XunBaoBuyFeverUIView : BrireRel.ViewBase
{
    #region Variable

    [SerializeField]
    private UILabel labCostDiamond;

    [SerializeField]
    private UILabel labTimes;

    [SerializeField]
    private GameObject gobjAdBtn;

    [SerializeField]
    private GameObject gobjDiamondBtn;

    [SerializeField]
    private GameObject gobjBtn;

    [SerializeField]
    private GameObject gobjDaoJiShi;

    [SerializeField]
    private DaoJishiTool daoJishi;

    #endregion

    #region Prop Public Function

    public void SetCostDiamondCount(int cost)
    {
        BrireRel.UIViewEx.SetTextEx(labCostDiamond, cost);
    }

    public void SetTimes(int cur, int max)
    {
        // Shows uses left rather than uses spent: cur 1 and max 3 display "2 / 3".
        BrireRel.UIViewEx.SetTextEx(labTimes, string.Format("{0} / {1}", max - cur, max));
    }

    public void SetDaoJiShi(System.DateTime _endtime, System.Action _TimeUpDoCallBack)
    {
        // Without a countdown tool assigned, the call does nothing and the callback never runs.
        if (daoJishi != null)
        {
            daoJishi.enabled = true;
            daoJishi.StartRefreshDaoJiShi(_endtime, _TimeUpDoCallBack);
            daoJishi.gameObject.SetActive(true);
        }
    }

    /// <summary>
    /// The claim button and the countdown are never visible together.
    /// </summary>
    public void SetBtnState(bool canGet)
    {
        gobjBtn.SetActive(canGet);
        gobjDaoJiShi.SetActive(!canGet);
    }

    public void SetBtnCostState(bool isDiamond)
    {
        gobjDiamondBtn.SetActive(isDiamond);
        gobjAdBtn.SetActive(!isDiamond);
    }

    #endregion
}

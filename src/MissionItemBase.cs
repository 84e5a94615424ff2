/*
 * Base for mission scroll-list items, holding serialized references to the claimed marker, claim
 * button, text label, progress label and slider. Subclasses call the protected helpers to show
 * state, and override ClickGetBtn and RefreshReward, which do nothing here.
 */
using UnityEngine;
using BrireRel;

/// <summary>
/// 任务滚动条ItemSample的基类
/// </summary>
public class MissionItemBase : MonoBehaviour
{
    [SerializeField]
    protected GameObject GobjGot;
    [SerializeField]
    protected GameObject GobjGetBtn;
    [SerializeField]
    protected UILabel LabNeiRong;
    [SerializeField]
    protected UILabel LabJinDu;
    [SerializeField]
    protected UISlider JinduSlider;

    /// <summary>
    /// 根据传入的参数刷新任务按钮的显示效果
    /// </summary>
    /// <param name="ShowGotBtn">是否显示“已得到”按钮</param>
    /// <param name="ShowGetBtn">是否显示“领取”按钮</param>
    protected void RefreshBtnShow(bool ShowGotBtn,bool ShowGetBtn)
    {
        GobjGot.SetActiveEx(ShowGotBtn);
        GobjGetBtn.SetActiveEx(ShowGetBtn);
    }
    /// <summary>
    /// 设置内容的文本
    /// </summary>
    /// <param name="text">文本</param>
    protected void SetLabNeiRongText(string text)
    {
        LabNeiRong.SetTextEx(text);
    }

    /// <summary>
    /// 刷新任务的进度条和进度文本
    /// </summary>
    /// <param name="jinDu">当前任务进度值</param>
    /// <param name="target">任务完成目标值，即进度条最大值</param>
    protected virtual void RefreshJinDu(int jinDu,int target)
    {
        // Example: jinDu 7 and target 5 give 1.4, clamped to 1 so the slider stays full. A target
        // of 0 gives infinity, which clamps to 1, or NaN when jinDu is also 0, which passes the
        // check unchanged.
        float jinduValue = (float)jinDu / (float)target;
        if (jinduValue > 1)
        {
            jinduValue = 1;
        }
        JinduSlider.SetValueEx(jinduValue);

        // The label shows the raw numbers, so an overshoot still reads 7 / 5.
        LabJinDu.SetTextEx(jinDu + " / " + target);
    }

    /// <summary>
    /// 领取按钮的点击函数，具体任务实现
    /// </summary>
    protected virtual void ClickGetBtn()
    {

    }

    /// <summary>
    /// 奖励显示，但是这个ItemSample没有
    /// </summary>
    protected virtual void RefreshReward()
    {

    }
}

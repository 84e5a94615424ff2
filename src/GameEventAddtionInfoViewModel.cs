/*
 * Builds the bonus badge for the newest started event and sends the label text and icon name to
 * the view.
 */
using BrireRel;
using UnityEngine;

/// <summary>
/// 作用是获取显示活动加成信息
/// </summary>
[RequireComponent(typeof(GameEventAddtionInfoView))]
public class GameEventAddtionInfoViewModel : ViewModeBase<GameEventAddtionInfoView>
{
    #region 实现基类方法

    public override void AutoRefreshData()
    {
        JinxEventInfo newStartEvent = JinxServiceFactory.SharedJinxServiceFactory().GetJinxEventService().GetNewStartEventInfo();


        // The total bonus comes from the shared event service, while the event itself comes
        // through the service factory.
        int JiSuanBeiShu = JinxEventServiceImpl.SharedJinxEventService.GetAddtionSum();
        //得到文言等数据

        string lab;
        string sprName;
        // Reads the first bonus entry, so the list must not be empty. Mode "0" uses the score-up
        // icon and a percentage, so 20 gives "+20%". Any other mode uses the task icon for the
        // event target and the total minus one, so 3 gives "x2".
        if (newStartEvent.eventAdditonInfoList[0].bonus_modol == "0")
        {
            sprName = "Player_Icon_scoreup_Big";
            lab = "+" + JiSuanBeiShu + "%";
        }
        else
        {
            sprName = TaskService.SharedTaskService.GetTaskIconByType(newStartEvent.target_id);
            lab = "x" + (JiSuanBeiShu - 1).ToString();

        }
        mUIView.SetUILabel(lab);
        mUIView.SetSprite(sprName);
    }

    protected override void OnInite()
    {
        mUIView.IniteColor();
        HideView();

    }

    protected override void OnRest()
    {

    }
    #endregion


    public void SetEventAdditionInfoUIState(bool isInfever)
    {
        mUIView.SetEventAdditionInfoUIState(isInfever);
    }
}

/*
 * On each refresh, pushes the player's nickname and icon name into bindable properties that
 * OnInite ties to the view. It also works out a YueKaState from the purchased YueKa id and sends
 * that state straight to the view. The id is passed through LianHuaQingWenstr, has a key string
 * removed and is split on '_'. A state is looked up only when the last part parses to 753; any
 * exception in these steps leaves the state as None.
 */
using UnityEngine;
using BrireRel;
using System;

[RequireComponent(typeof(GameSelfInfoView))]
public class GameSelfInfoViewModel : ViewModeBase<GameSelfInfoView> {


    #region 业务变量
    private YueKaDataManager yueKaManager
    {
        get { return JinxServiceFactory.SharedJinxServiceFactory().GetYueKaDataManager(); } }

    private BindableProperty<string> UserIconName = new BindableProperty<string>(true, null);

    private BindableProperty<string> UserName = new BindableProperty<string>(true, null);
    #endregion

    #region 刷新方法

    public override void AutoRefreshData()
    {
        UserName.Value = JinxServiceFactory.SharedJinxServiceFactory().GetJinxUserInfoService().GetSelfNickName();
        UserIconName.Value = JinxServiceFactory.SharedJinxServiceFactory().GetJinxUserInfoService().GetSelfIConName();
        YueKaState curState = YueKaState.None;

        try
        {
            string yueKaId = JinxServiceFactory.SharedJinxServiceFactory().GetYueKaDataManager().GetCurYiGouMaiYueKaIdWhitoutTimesTiaoJian();
            if (!string.IsNullOrEmpty(yueKaId))
            {
                string curMiYao = JinxServiceFactory.SharedJinxServiceFactory().GetYueKaDataManager().GetCurYiGouMaiYueKaIdMiYao();
                // For example, parts "a", "b" and "753" lead to a lookup key made from "a_b" plus
                // the config key, passed through BoJiBan.
                string[] curYueKaArry = yueKaId.LianHuaQingWenstr().Replace(curMiYao, "").Split('_');

                // An id with fewer than two parts either fails this check or makes the
                // curYueKaArry[1] access below throw, and the catch turns that into None.
                if (curYueKaArry[curYueKaArry.Length - 1].Parse() == 753)
                {
                    string cofigMiKey = JinxServiceFactory.SharedJinxServiceFactory().GetYueKaDataManager().GetConfigMiYao();
                    curState = JinxServiceFactory.SharedJinxServiceFactory().GetYueKaDataManager().GetYueKaConfig((curYueKaArry[0] + "_" + curYueKaArry[1] + cofigMiKey).BoJiBan())
                    .State;
                }

            }
        }
        catch (Exception)
        {
            // Any failure in the lookup shows the None state instead of letting the refresh stop.
            curState = YueKaState.None;
        }
        // Runs on every refresh, so a state set earlier through ShowYueKaState is replaced at the
        // next refresh.
        mUIView.ShowYueKaState(curState);
    }

    #endregion

    #region 层级重写

    protected override void OnInite()
    {
        HideView();

        //添加 数据 变更 监听
        UserIconName.AddEvent(mUIView.SetUserIconName);
        UserName.AddEvent(mUIView.SetUserName);
    }

    protected override void OnRest()
    {

    }
    #endregion

    #region 业务方方法

    /// <summary>
    /// 设置 界面 fever 状态
    /// </summary>
    /// <param name="isInfever"></param>
    public void SetUserInfoFeverState(bool isInfever) {
        mUIView.SettUserInfoState(isInfever);
    }

	public void ShowYueKaState(YueKaState state)
	{
		mUIView.ShowYueKaState(state);
	}

	#endregion

}

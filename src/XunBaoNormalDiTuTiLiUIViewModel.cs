/*
 * Normal-map stamina view-model that adds a countdown. After each stamina drop it sets the end
 * time to server now plus (afterValue / cost) times the interval and starts a DaoJishiTool toward
 * that time. It also hides the countdown object once the GuaJi state is Finish. The state listener
 * is added on init and removed on close.
 */
using UnityEngine;
using System;
using BrireRel;

[RequireComponent(typeof(XunBaoTiLiUIView))]
public class XunBaoNormalDiTuTiLiUIViewModel : XunBaoTiLiUIViewModel
{
    [SerializeField]
    private DaoJishiTool daoJiShi;
    [SerializeField]
    private GameObject gobjDaoJiShi;
    protected override void OnInite()
    {
        base.OnInite();
        // Paired with the unregister in OnCloseEvent so that a closed view gets no state
        // callbacks.
        dataManager.RegisterGuaJiStateTypeEvent(OnChangeGuaJiState,-1,false);
    }

    public override void OnCloseEvent()
	{
		base.OnCloseEvent();
		dataManager.UnregisterGuaJiStateTypeEvent(OnChangeGuaJiState);
	}

	protected override void SetLessTiLi(int beforeValue, int afterValue) 
    {
        base.SetLessTiLi(beforeValue, afterValue);
        long time = dataManager.GetFaJiangJianGe().JieFaLaoChang();
        int cost = dataManager.GetTiLiCost().JieFaLaoZheng();
        // Integer division runs first: afterValue 25, cost 10 and time 60000 give 2 * 60000 =
        // 120000 ms.
        long timeOff = afterValue / cost * time;
        // The server value is passed to the DateTime constructor as ticks.
        DateTime utcStart = new DateTime(JinxServerTimeServiceImpl.SharedJinxServerTimeService.GetCurSvDateTime().JieFaLaoChang());
        SetDaoJiShi(utcStart.AddMilliseconds(timeOff));
    }

    private void SetDaoJiShi(DateTime endTime)
    {
        // If no tool is assigned, no countdown starts, but gobjDaoJiShi still follows the state.
        if(daoJiShi != null)
        {
            daoJiShi.enabled = true;
            daoJiShi.StartRefreshDaoJiShi(endTime);
            daoJiShi.gameObject.SetActive(true);
        }
    }

    private void OnChangeGuaJiState(GuaJiState state)
	{
        gobjDaoJiShi.SetActive(state != GuaJiState.Finish);
	}
}

/*
 * Drives the fever state machine: when the GuaJi state reaches Finish it ends both states and
 * fever mode, and any other state switches back to XunBao.
 */
using UnityEngine;

public class MaoMaoFeverStateMachie : MaoMaoStateMachie
{
    public override void RigisterGuideEvent()
    {
    }

    protected override void OnChangeGuaJiState(GuaJiState state)
    {
		if(state == GuaJiState.Finish)
		{
			xunBaoZhuangTai.ZhuangTaiEnd();
			xiuXiZhuangTai.ZhuangTaiEnd();
			dataManager.FeverModeEnd();
		}
		else
		{
			SwichZhuanTai(xunBaoZhuangTai);
		}
    }
}

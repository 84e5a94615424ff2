/*
 * Keeps a character's display in step with the XunBao data manager. It switches between the xunBao
 * and xiuXi states on GuaJi state events and shows the ChanNeng skill level as "Lv.N".
 * InitMaoMaoStateMachie hides the FuMo object, hands both states OnChangeGuaJiState as their
 * change callback and subscribes to ChanNeng level changes. OnActive subscribes to GuaJi state
 * events and stores an upgrade callback that each level change calls with upgradeTeXiaoParent.
 * UnActive clears that callback, and OnCloseEvent drops the level subscription and ends both
 * states.
 */
using UnityEngine;
using System;
using BrireRel;

public abstract class MaoMaoStateMachie : StateMachieManagerBase
{
    [SerializeField]
    private UILabel labMaoMaoLevel;
    [SerializeField]
    protected MaoMaoXunBaoZhuangTai xunBaoZhuangTai;
    [SerializeField]
    protected MaoMaoXiuXiZhuangTai xiuXiZhuangTai;
    [SerializeField]
    private GameObject FuMoMaoMao;
    [SerializeField]
    private Transform upgradeTeXiaoParent;
	protected XunBaoDataManager dataManager => JinxServiceFactory.SharedJinxServiceFactory().GetXunBaoDataManager();
	/// <summary>
	/// Set by OnActive and cleared by UnActive; while it is null, a level change only updates the
	/// label.
	/// </summary>
	private Action<Transform> mOnUpgradeJiNengLevel;

	public abstract void RigisterGuideEvent();

    public virtual void InitMaoMaoStateMachie()
	{
        HideFuMo();
        // Both states report GuaJi changes back through OnChangeGuaJiState, so either state can
        // cause a switch to the other.
        xunBaoZhuangTai.InitZhuangTai(OnChangeGuaJiState);
        xiuXiZhuangTai.InitZhuangTai(OnChangeGuaJiState);
        dataManager.RegisterJiNengLevelEvent(XunBaoJiNengType.ChanNeng, OnChangeMiaoALevel,isCallRightNow:true);
    }

    public void OnCloseEvent()
    {
        dataManager.UnregisterJiNengLevelEvent(XunBaoJiNengType.ChanNeng, OnChangeMiaoALevel);
        xunBaoZhuangTai.ZhuangTaiEnd();
        xiuXiZhuangTai.ZhuangTaiEnd();
    }

	public void OnActive(Action<Transform> onUpgradeJiNengLevel)
	{
		dataManager.RegisterGuaJiStateTypeEvent(OnChangeGuaJiState,1,true);
		xunBaoZhuangTai.RigisterAnimationEvent();
		mOnUpgradeJiNengLevel = onUpgradeJiNengLevel;
	}

	public void UnActive()
	{
		xunBaoZhuangTai.UnrigisterAnimationEvent();
		mOnUpgradeJiNengLevel = null;
	}

	protected virtual void OnChangeGuaJiState(GuaJiState state)
	{
		// XunBao selects the xunBao state and TiLiEmpty the xiuXi state. Finish ends both states
		// without selecting one, and any other value is ignored.
		switch(state)
		{
			case GuaJiState.XunBao:
				SwichZhuanTai(xunBaoZhuangTai);
				break;
			case GuaJiState.TiLiEmpty:
				SwichZhuanTai(xiuXiZhuangTai);
				break;
			case GuaJiState.Finish:
				xunBaoZhuangTai.ZhuangTaiEnd();
				xiuXiZhuangTai.ZhuangTaiEnd();
				break;
		}
	}

	private void OnChangeMiaoALevel(XunBaoJiNengConfig config)
	{
        SetLabMaoMaoLevel(config.Level.JieFaLaoZheng());
        mOnUpgradeJiNengLevel?.Invoke(upgradeTeXiaoParent);
    }

    private void SetLabMaoMaoLevel(int level)
    {
        // A level of 3 shows as "Lv.3".
        labMaoMaoLevel.SetTextEx(string.Format("Lv.{0}",level));
    }

	public void FuMuoMaoMao()
	{
        // Hiding first means an object that is already visible is turned off and on again rather
        // than left as it is.
        HideFuMo();
        FuMoMaoMao.SetActiveEx(true);
	}

    public void HideFuMo()
    {
        FuMoMaoMao.SetActiveEx(false);
    }

    public void Pause(bool pause)
	{
		// Pause(true) selects the xiuXi state and Pause(false) the xunBao state, whatever the
		// current GuaJi state is.
		IZhuangTai toState = pause ? xiuXiZhuangTai : xunBaoZhuangTai;
		SwichZhuanTai(toState);
	}
}

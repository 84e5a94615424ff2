/*
 * Shows the pool model for the Pool building level. The level is split into tiers of ChangShu
 * levels, each tier selects one child item by its JianZhuPinJie, and the level within a tier sets
 * a fill height. IniteGongChangChiZiModelManager must run first, because it sets ChangShu,
 * MinHeigh and CurShowChiziVM. A rainbow flag sends display and value refreshes to the rainbow
 * item instead.
 */
using System.Collections;
using UnityEngine;
using BrireRel;

public class GongChangChiZiModelManager : MonoBehaviour
{
	#region 数据属性
	private GongChangHDDataService CurGongChangData { get { return JinxServiceFactory.SharedJinxServiceFactory().GetCurGongChangHuodong(); } }

	AudioService mAudioService { get { return JinxServiceFactory.SharedJinxServiceFactory().GetAudioService(); } }

	[SerializeField]
	private Transform _tranChiZiModelListParent;

	[SerializeField]
	private GameObject _gobjCaiHongParent;

	[SerializeField]
	private GongChangChiZiItemViewModel _RainBowChiZiVM;

	[SerializeField]
	private GongChangGuanZiLevelUpViewModel _ShengJiParticalVM;

	private GongChangChiZiItemViewModel CurShowChiziVM;

	private int ChangShu;

	private float MinHeigh = 0f;

	WaitForSeconds ShengJiTeXiaoDengTimes = new WaitForSeconds(1f);

	bool isRaiBowTime = false;
	#endregion

	#region 生命周期
	/// <summary>
	/// ChangShu comes from integer division, so the Pool max level must be at least the child
	/// count, or it is zero and later divisions by it fail. For example, a max of 30 with 3
	/// children gives ChangShu 10 and MinHeigh 0.03.
	/// </summary>
	public void IniteGongChangChiZiModelManager()
	{
		// 计算一个池子等级在几相
		ChangShu = CurGongChangData.GetMaxLevelValue(JianZhuType.Pool) / _tranChiZiModelListParent.childCount;

		// 计算一个等级高度
		MinHeigh = 0.30f / ChangShu;

		_gobjCaiHongParent.SetActiveEx(true);
		_RainBowChiZiVM.gameObject.SetActiveEx(true);
		_tranChiZiModelListParent.gameObject.SetActive(true);
		GetCurShowChiziVm();
	}

	public void ShowChizi()
	{
		// 让放大动画停止掉
		base.gameObject.GetComponent<TweenScale>().enabled = false;

		// 刷新当前数据
		RefreshCurShowChiZiData(false);
		ShowShengJiPartica(false);
	}

	public void RefreshChiZiChangLiangValue(bool HaveTween)
	{
		if (isRaiBowTime)
		{
			_RainBowChiZiVM.RefreshChanLiangByTween(HaveTween);
		}
        else
        {
			CurShowChiziVM.RefreshChanLiangByTween(HaveTween);
		}
		
	}

	public void RefreshCurShowChiZiData(bool isShengJi)
	{
		int PoolLevel = FaLaoHuHang.JieFaLaoZheng(CurGongChangData.GetJianZhuLevel(JianZhuType.Pool));

		//当前相
		int CurXian = PoolLevel / ChangShu;

		//当前高度
		int CurXuDongXian = PoolLevel % ChangShu;

		// With ChangShu 10, level 23 gives tier 2 and remainder 3, so the height is 0.03*3+0.7 =
		// 0.79 and the grade is Cheng. Level 20 has remainder 0, so the height stays 1 and the
		// tier drops to 1 (Zi), the full top of the previous tier.
		float Heigh = 1f;

		if (CurXuDongXian != 0)
		{
			Heigh = MinHeigh * CurXuDongXian + 0.7f;
		}
		else
		{
			CurXian--;
		}


		JianZhuPinJie curPinjie;
		switch (CurXian)
		{
			case 0:
				curPinjie = JianZhuPinJie.LV;
				break;
			case 1:
				curPinjie = JianZhuPinJie.Zi;
				break;
			default:
				curPinjie = JianZhuPinJie.Cheng;
				break;
		}



		for (int i = 0; i < _tranChiZiModelListParent.childCount; i++)
		{
			GongChangChiZiItemViewModel GongChangChiZiItemVM = _tranChiZiModelListParent.GetChild(i).GetComponent<GongChangChiZiItemViewModel>();
			GongChangChiZiItemVM.gameObject.SetActiveEx(true);


			if (GongChangChiZiItemVM.CurPinJie==curPinjie)
			{
				CurShowChiziVM = GongChangChiZiItemVM;
				// During rainbow time the matching item still becomes current but stays hidden, so
				// ShowChiZiRainBowState can reveal it later.
				if (!isRaiBowTime)
				{
					GongChangChiZiItemVM.ShowView();
				}
			}
			else
			{
				GongChangChiZiItemVM.HideView();
			}
		}

		SetShengJiPartiCalPinJie(curPinjie);
		ShowShengJiPartica(isShengJi);

		//如果是生机的话就要延迟1s调用
		if (isShengJi && CurXuDongXian != 1)
		{
			// A remainder of 1 means a new tier was just entered, so the height is applied at once
			// without a tween. Stopping coroutines first drops any pending delayed resize, so only
			// the newest height is applied.
			StopAllCoroutines();
			StartCoroutine(DelayTweenChiZiSizeAndRongqi(Heigh));
		}
		else
		{
			RefreshChiZiShowData(Heigh, false);
		}
	}
	/// <summary>
	/// Only selects CurShowChiziVM, stopping at the first match and showing nothing. Unlike
	/// RefreshCurShowChiZiData, it does not decrement the tier on an exact multiple of ChangShu.
	/// </summary>
	private void GetCurShowChiziVm()
	{
		int PoolLevel = FaLaoHuHang.JieFaLaoZheng(CurGongChangData.GetJianZhuLevel(JianZhuType.Pool));

		//拿到当前的相数
		int CurXuDongXian = PoolLevel / ChangShu;

		//根据相数确认品阶
		JianZhuPinJie curPinjie;
		switch (CurXuDongXian)
		{
			case 0:
				curPinjie = JianZhuPinJie.LV;
				break;
			case 1:
				curPinjie = JianZhuPinJie.Zi;
				break;
			default:
				curPinjie = JianZhuPinJie.Cheng;
				break;
		}

		for (int i = 0; i < _tranChiZiModelListParent.childCount; i++)
		{
			GongChangChiZiItemViewModel GongChangChiZiItemVM = _tranChiZiModelListParent.GetChild(i).GetComponent<GongChangChiZiItemViewModel>();
			GongChangChiZiItemVM.gameObject.SetActiveEx(true);


			if (GongChangChiZiItemVM.CurPinJie == curPinjie)
			{
				CurShowChiziVM = GongChangChiZiItemVM;
				return;
			}
		}
	}

	public void ShowChiZiRainBowState(bool isRainBow)
    {
		isRaiBowTime = isRainBow;

		if (isRainBow)
		{
			_RainBowChiZiVM.ShowView();
			CurShowChiziVM.HideView();
		}
        else
        {
			_RainBowChiZiVM.HideView();
			CurShowChiziVM.ShowView();
		}
	}
	private void ShowShengJiPartica(bool isShow)
	{
		_ShengJiParticalVM.gameObject.SetActiveEx(false);

		// 组件隐藏显示一下，让那个组件重新打开调用awake
		_ShengJiParticalVM.gameObject.SetActiveEx(isShow);

		if (isShow)
		{
			mAudioService.PlaytAudio("SFX_GongChangSJ", 1f, false);
		}
	}

	private void SetShengJiPartiCalPinJie(JianZhuPinJie CurPinJie)
	{
		_ShengJiParticalVM.SetGuanZiParticalState(CurPinJie);
	}

	/// <summary>
	/// Disabling and then re-enabling the TweenScale lets the scale tween that ShowChizi disabled
	/// run again.
	/// </summary>
	public void ShowZhangShuiPartical()
	{
		base.gameObject.GetComponent<TweenScale>().enabled = false;
		base.gameObject.GetComponent<TweenScale>().enabled = true;
	}

	public void OnDestroy()
	{
		StopAllCoroutines();
	}

	public void OnDisable()
	{
		// A disable during the one-second wait discards the delayed resize, so the old height
		// remains.
		StopAllCoroutines();

	}

	private IEnumerator DelayTweenChiZiSizeAndRongqi(float Heigh)
	{
		yield return ShengJiTeXiaoDengTimes;
		RefreshChiZiShowData(Heigh, true);
	}

	private void RefreshChiZiShowData(float Heigh, bool isNeedTween)
	{
		CurShowChiziVM.SetRongLiang(Heigh, isNeedTween);
		_RainBowChiZiVM.SetRongLiang(Heigh, isNeedTween);
		RefreshChiZiChangLiangValue(isNeedTween);
	}
	#endregion
}

/*
 * Drives one reward entry on a list screen: its reward icon and count, the PingTu overlay, a
 * slider and label of YiChouQu against the item's goodInventory, a done background, and a counter
 * label that pulses as it rises. Init must run first, because it creates the bindable properties
 * and ties each one to a view handler. After that, SetIsDone, SetYiChouQu, ChouOnce and
 * Reset_ChouJiangGetCount only change values, and the handlers redraw the view.
 */
using DG.Tweening;
using BrireRel;
using UnityEngine;

public class HuoWen_MarketHomeUIItem : MonoBehaviour
{
	public enum BackGround_UIShowType
	{
		Normal,
		Super,
		NormalSuiPian,
		SuperSuiPian,
		Done
	}

	[SerializeField]
	private GameObject BG_Done;

	[SerializeField]
	private GameObject GuangBiao;

	[SerializeField]
	private GameObject PingTu;

	[SerializeField]
	private UILabel label_Normal_ChouJiangGetCount;

	[SerializeField]
	private UISlider slider_Normal_InvertCount;

	[SerializeField]
	private UILabel label_Normal_InvertCount;

	[SerializeField]
	private GoodsInfoItemManager rewardUI;

	public HuoWenReward_DataContainer.HuoWenReward_Item huoWenReward_Item { get; private set; }

	public int index { get; protected set; }

	public Animation Animation { get; private set; }

	private BindableProperty<int> CurChouDaoCiShu { get; set; }

	private BindableProperty<bool> IsSuiPian { get; set; }

	private BindableProperty<bool> IsDone { get; set; }

	private BindableProperty<int> YiChouQu { get; set; }

	private Tween tween_ChouJiangGetCount { get; set; }

	/// <summary>
	/// Keeps the item and its list position, wires each property before assigning any value, and
	/// shows the reward count after passing it through FaLaoHuHang.JieFaLaoZheng.
	/// </summary>
	public void Init(HuoWenReward_DataContainer.HuoWenReward_Item huoWenRewardItem, int listIndex)
	{
		huoWenReward_Item = huoWenRewardItem;
		index = listIndex;
		CurChouDaoCiShu = new BindableProperty<int>(true, 0);
		CurChouDaoCiShu.AddEvent(OnChangeChouJiangCiShu);
		IsSuiPian = new BindableProperty<bool>(false);
		IsSuiPian.AddEvent(PingTu.SetActive);
		IsSuiPian.Value = huoWenRewardItem.IsSuiPian;
		IsDone = new BindableProperty<bool>(false);
		IsDone.AddEvent(OnChangeIsDone);
		YiChouQu = new BindableProperty<int>(true, 0);
		YiChouQu.AddEvent(OnChangeYiChouQuCount);
		Animation = GetComponent<Animation>();
		rewardUI.SetRewardInfo(new JinxReward
		{
			rewardType = huoWenRewardItem.goodInfoId,
			rewardCount = FaLaoHuHang.JieFaLaoZheng(huoWenRewardItem.RewardCount)
		});
	}

	public void SetIsDone(bool isDone)
	{
		IsDone.Value = isDone;
	}

	public void SetYiChouQu(int yiChouQu)
	{
		YiChouQu.Value = yiChouQu;
	}

	/// <summary>
	/// Setting the value to 0 makes OnChangeChouJiangCiShu clear the label. GuangBiao is hidden
	/// directly.
	/// </summary>
	public void Reset_ChouJiangGetCount()
	{
		CurChouDaoCiShu.Value = 0;
		GuangBiao.gameObject.SetActive(value: false);
	}

	private void OnChangeIsDone(bool isDone)
	{
		BG_Done.SetActive(isDone);
		slider_Normal_InvertCount.gameObject.SetActive(!isDone);
	}

	private void OnChangeYiChouQuCount(int currentYiChouQu)
	{
		label_Normal_InvertCount.text = currentYiChouQu + "/" + huoWenReward_Item.goodInventory;
		// The float casts avoid integer division. For example, 3 of 10 gives 0.3 rather than 0.
		slider_Normal_InvertCount.value = (float)currentYiChouQu / (float)huoWenReward_Item.goodInventory;
	}

	/// <summary>
	/// YiChouQu rises on every call. The pulsing counter rises only when isLianChou is true.
	/// </summary>
	public void ChouOnce(bool isLianChou)
	{
		if (isLianChou)
		{
			CurChouDaoCiShu.Value++;
		}
		YiChouQu.Value++;
	}

	private void OnChangeChouJiangCiShu(int cishu)
	{
		if (cishu > 0)
		{
			// Completing the running tween snaps the scale back to 1 before the new pulse starts,
			// so rapid increments don't stack.
			if (tween_ChouJiangGetCount != null && tween_ChouJiangGetCount.IsActive() && tween_ChouJiangGetCount.IsPlaying())
			{
				tween_ChouJiangGetCount.Kill(complete: true);
			}
			label_Normal_ChouJiangGetCount.text = cishu.ToString();
			// The label jumps to 1.2 scale and then shrinks back to 1 over 0.38 seconds.
			label_Normal_ChouJiangGetCount.transform.localScale = Vector3.one * 1.2f;
			tween_ChouJiangGetCount = label_Normal_ChouJiangGetCount.transform.DOScale(1f, 0.38f);
		}
		else
		{
			// A value of zero or below blanks the label.
			label_Normal_ChouJiangGetCount.SetTextEx("");
		}
	}
}

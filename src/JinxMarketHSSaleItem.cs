/*
 * View for one sale entry that adds five serialized reward-count labels to the
 * HuoDongSaleWithRMBUIView base. Its model fills each label through UIViewEx.SetTextEx with the
 * count strings from the sale data.
 */
using BrireRel;
using UnityEngine;


//------------------------------------------------------------------------------
//此代码由工具自动生成！请确保Unity中的挂接正确，否则会有空引用异常！
//生成时间 2023-11-26 20:03:43
//------------------------------------------------------------------------------


public class JinxMarketHSSaleItem : HuoDongSaleWithRMBUIView
{
	[SerializeField]
	private UILabel labReward1;

	[SerializeField]
	private UILabel labReward2;

	[SerializeField]
	private UILabel labReward3;

	[SerializeField]
	private UILabel labReward4;

	[SerializeField]
	private UILabel labReward5;

	/// <summary>
	/// The five setters differ only in which label they write, and each shows the count exactly as
	/// given, with no formatting.
	/// </summary>
	public void SetReward1Count(string count){
		UIViewEx.SetTextEx(labReward1 , count);

	}
	public void SetReward2Count(string count){
		UIViewEx.SetTextEx(labReward2 , count);

	}

	public void SetReward3Count(string count){
		UIViewEx.SetTextEx(labReward3 , count);

	}

	public void SetReward4Count(string count){
		UIViewEx.SetTextEx(labReward4 , count);

	}

	public void SetReward5Count(string count){
		UIViewEx.SetTextEx(labReward5 , count);

	}



}

/*
 * Formats a remaining millisecond count into a UILabel in the layout chosen by CurDaoJiShiType.
 * The split hour, minute, second and millisecond parts are kept in fields that subclasses can
 * read.
 */
using BrireRel;
using UnityEngine;

public class DaoJiShiBaseView :ViewBase
{
	[SerializeField]
	private float TimeRefreshValueHaoMiao=0.01f;
	[SerializeField]
	protected UILabel DaoJishiLabel;
	[SerializeField]
	protected DaoJiShiShowType CurDaoJiShiType;
	protected int LeftintHour;
	protected int LeftintMin;
	protected int leftSecond;
	protected int leftHaoMiao;

	public virtual  void SetDaoJishiInfo(long LeftHaoMiao)
	{
		SetDaoJishiLabText(LeftHaoMiao);
	}
	
	public DaoJiShiShowType GetDaoJiShiType()
	{
		return CurDaoJiShiType;
	}

	protected virtual void SetDaoJishiLabText(long LeftHaoMiao)
	{
		string ShowText = GetShowDaoJiShiText(LeftHaoMiao);
		DaoJishiLabel.SetTextEx(ShowText);
	}

	/// <summary>
	/// Example: 3,725,500 ms gives 3725 seconds. HH_MM_SS shows 01:02:05, SS_000 shows 99:500
	/// because of the two-digit cap, SSS_000 shows 3725:500, and SSS_00 shows 3725:50. A type not
	/// listed here gives an empty string.
	/// </summary>
	protected virtual string GetShowDaoJiShiText(long haomiao)
	{
		leftSecond = (int)(haomiao / 1000);

		if (CurDaoJiShiType == DaoJiShiShowType.SS_000)
		{
			leftHaoMiao = (int)(haomiao % 1000);
			return $"{Get2weiShuShowTime(leftSecond)}:{leftHaoMiao:D3}";
		}
		else if (CurDaoJiShiType == DaoJiShiShowType.SSS_000)
		{
			leftHaoMiao = (int)(haomiao % 1000);
				return $"{leftSecond}:{leftHaoMiao:D3}";
		}
		else if (CurDaoJiShiType == DaoJiShiShowType.HH_MM_SS)
		{
			LeftintHour = (leftSecond / 3600);
			LeftintMin = ((leftSecond % 3600) / 60);
			leftSecond = leftSecond % 60;
			return $"{Get2weiShuShowTime(LeftintHour)}:{Get2weiShuShowTime(LeftintMin)}:{Get2weiShuShowTime(leftSecond)}";

		}
		else if (CurDaoJiShiType == DaoJiShiShowType.MM_SS)
		{
			LeftintMin = (leftSecond / 60);
			leftSecond = leftSecond % 60;
			return $"{Get2weiShuShowTime(LeftintMin)}:{Get2weiShuShowTime(leftSecond)}";
		}
		else if (CurDaoJiShiType == DaoJiShiShowType.SSS_00)
		{
			leftHaoMiao = (int)(haomiao % 1000);
			return $"{leftSecond}:{leftHaoMiao / 10:D2}";
		}
		else if (CurDaoJiShiType == DaoJiShiShowType.SS)
		{
			return $"{leftSecond}";
		}

		return "";
	}

	/// <summary>
	/// Caps at 99 so that larger values show as 99. Under MM_SS, 100 minutes shows 99 and 7 minutes
	/// shows 07.
	/// </summary>
	private string Get2weiShuShowTime(int Value)
	{
		if (Value >= 99)
		{
			return "99";
		}
		else
		{
			return string.Format("{0:D2}", Value);
		}
	}

	public string GetDaoJiShiLabText()
	{
		return DaoJishiLabel.text;
	}

	public float GetDaoJiShiRefreshValueHaoMiao()
	{
		return TimeRefreshValueHaoMiao;
	}
}

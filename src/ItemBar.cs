/*
 * Holds the sprites and label of one list entry, styled through UIViewEx setters. SetClickFunc
 * stores an int argument and a callback, and OnClick hands that argument back, so one handler can
 * serve many bars.
 */
using System;
using BrireRel;
using UnityEngine;

public class ItemBar : MonoBehaviour
{
	[SerializeField]
	public UISprite ItemBG;

	[SerializeField]
	public UISprite SprMainICON;

	[SerializeField]
	public UILabel LabMainIntro;

	private Action<int> ClickFunc;

	private int canshu;

	public void SetItemBg(string _SprBGName, Color _BGcolor)
	{
		UIViewEx.SetSpriteNameEx(ItemBG, _SprBGName);
		UIViewEx.SetColorEx(ItemBG, _BGcolor);
	}

	/// <summary>
	/// The atlas defaults to null and is passed straight through to UIViewEx.
	/// </summary>
	public void SetMainICON(string _SprMainICONName, Color _MainICONcolor, INGUIAtlas atlas = null)
	{
		UIViewEx.SetSpriteNameEx(SprMainICON, _SprMainICONName, atlas);
		UIViewEx.SetColorEx(SprMainICON, _MainICONcolor);
	}

	public void SetMainIntro(string _LabMainIntroText, Color _MainICONcolor)
	{
		UIViewEx.SetTextEx(LabMainIntro, _LabMainIntroText);
		UIViewEx.SetColorEx(LabMainIntro, _MainICONcolor);
	}

	public void SetClickFunc(int _canshu, Action<int> _clickFunc)
	{
		canshu = _canshu;
		ClickFunc = _clickFunc;
	}

	/// <summary>
	/// Does nothing until SetClickFunc has given a non-null callback. Subclasses may override it.
	/// </summary>
	public virtual void OnClick()
	{
		if (ClickFunc != null)
		{
			ClickFunc(canshu);
		}
	}
}

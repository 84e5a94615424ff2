/*
 * Base popup behaviour holding NGUI label and sprite references. Virtual setters go through the
 * SetUISprName and SetUILabText helpers, so subclasses can override each field on its own. One
 * button callback is stored and run on click, and closing stops coroutines and then deactivates
 * the object.
 */
using BrireRel;
using UnityEngine;

public class WindowBase : MonoBehaviour
{
	public UILabel LabTitle;

	public UILabel LabInfo;

	public UILabel LabButton;

	public UISprite SprInfo;

	public UISprite WindowsBg;

	public UISprite SprButtonBg;

	/// <summary>
	/// SetButtonFunc replaces this callback rather than adding to it. While it is null, ClickButton
	/// does nothing.
	/// </summary>
	public System.Action callFunc;

	/// <summary>
	/// The three overloads differ only in how the atlas is given: none, an INGUIAtlas, or an
	/// AtlasTypes value.
	/// </summary>
	public void SetUISprName(UISprite _UISpr, string _SprName)
	{
		_UISpr.SetSpriteNameEx(_SprName);
	}

	public void SetUISprName(UISprite _UISpr, string _SprName, INGUIAtlas _atlas)
	{
		_UISpr.SetSpriteNameEx(_SprName, _atlas);
	}

	public void SetUISprName(UISprite _UISpr, string _SprName, AtlasTypes _atlas)
	{
		_UISpr.spriteName_UIAtlas(_SprName, _atlas);
	}

	public void SetUISprColor(UISprite _UISpr, Color _Sprcolor)
	{
		_UISpr.SetColorEx(_Sprcolor);
	}

	public void SetUILabText(UILabel _UILab, string _Text)
	{
		_UILab.SetTextEx(_Text);
	}

	public virtual void SetTitle(string _title)
	{
		SetUILabText(LabTitle, _title);
	}

	public virtual void Setinfo(string _info)
	{
		SetUILabText(LabInfo, _info);
	}

	public virtual void SetButtonText(string _ButtonText)
	{
		SetUILabText(LabButton, _ButtonText);
	}

	public virtual void SetInfoSpr(string _SprName)
	{
		SetUISprName(SprInfo, _SprName);
	}

	public virtual void SetInfoSpr(string _SprName, INGUIAtlas _atlas)
	{
		SetUISprName(SprInfo, _SprName, _atlas);
	}

	public virtual void SetInfoSpr(string _SprName, AtlasTypes _atlas)
	{
		SetUISprName(SprInfo, _SprName, _atlas);
	}

	public virtual void SetInfoSpr(string _SprName, AtlasTypes _atlas, bool active)
	{
		// When true, only the name is set and SprInfo is not reactivated. When false, SprInfo is
		// hidden and its name is left unchanged.
		if (active)
		{
			SetUISprName(SprInfo, _SprName, _atlas);
		}
		else
		{
			SprInfo.SetActiveEx(active: false);
		}
	}

	public virtual void SetWindowsBg(string _SprName)
	{
		SetUISprName(WindowsBg, _SprName);
	}

	public virtual void SetButtonBg(string _SprName)
	{
		SetUISprName(SprButtonBg, _SprName);
	}

	public virtual void SetButtonBgColor(Color _BgColor)
	{
		SetUISprColor(SprButtonBg, _BgColor);
	}

	public virtual void SetButtonFunc(System.Action _callFunc)
	{
		callFunc = _callFunc;
	}

	public virtual void ClickButton()
	{
		callFunc?.Invoke();
	}

	public void DoHide()
	{
		base.gameObject.SetActive(value: false);
	}

	public void Call4Hide()
	{
		StopAllCoroutines();
	}

	public virtual void ClickClose()
	{
		// Call4Hide only stops coroutines and DoHide only deactivates, so a close needs both, in
		// this order.
		Call4Hide();
		DoHide();
	}
}

/*
 * Tracks which user icons the player owns, which are flagged new, and which icon is equipped. Icon
 * definitions come from the UserIconConfigService singleton, while the owned and new flags are
 * stored per icon id through UserIconDataService. Only ids starting with "a" are treated as icons,
 * and ids in the default list always count as owned and never as new. The equipped id is a static
 * BindableProperty shared by every instance. Listeners register statically, and
 * InitCurEquipedUserIconIdBindData seeds the value from the stored user-info JSON. InitService
 * should run first, because the UserIcon overload of SetUserIconIsOwn writes into dataList, which
 * only InitService or GetUserIconList creates.
 */
using System;
using System.Collections.Generic;
using LitJson;
using PreviewLabs;
using BrireRel;
using UnityEngine;

public class UserIconDataManager
{
	private UserIconConfigService configService => SingleTon<UserIconConfigService>.ShareSingleTon;

	private UserIconDataList dataList;

	private bool isInitCurEquipedUserIconIdBindData;

	private static BindableProperty<string> CurEquipedUserIconId = new BindableProperty<string>(true, "");

	public void InitService()
	{
		// Buffs are applied only for icons already owned at this point; icons granted later go
		// through SetUserIconIsOwn, which does not apply buffs.
		InitIconBuff(configService.GetBuffUserIconList());
		InitUserIconDataList();
	}

	private void InitIconBuff(IList<UserIcon> BuffIconList)
	{
		// Sends the icon's UniqueId, UseIconBuffType and BuffAddCount (passed through
		// FaLaoHuHang.JieFaLaoZheng) to the role service.
		void SetICONGetFunc(UserIcon _ICON)
		{
			JinxServiceFactory.SharedJinxServiceFactory().GetJinxRoleService().OwnItemSetBuff(_ICON.UniqueId, _ICON.UseIconBuffType, FaLaoHuHang.JieFaLaoZheng(_ICON.BuffAddCount));
		}
		for (int i = 0; i < BuffIconList.Count; i++)
		{
			if (GetUserIconIsOwn(BuffIconList[i].UniqueId))
			{
				SetICONGetFunc(BuffIconList[i]);
			}
		}
	}

	private void InitUserIconDataList()
	{
		// Replaces any earlier list with a fresh one built from the config order. GetMoRenICONData
		// relies on that order for its index.
		dataList = new UserIconDataList();
		IList<UserIcon> userIconList = configService.GetUserIconList();
		for (int i = 0; i < userIconList.Count; i++)
		{
			dataList.Add(userIconList[i]);
		}
	}

	public void SetEntryChangeUseIcon(bool value)
	{
		UserIconDataService.SetEntryChangeUseIcon(value);
	}

	public bool GetEntryChangeUseIcon()
	{
		return UserIconDataService.GetEntryChangeUseIcon();
	}

	public void SetUserIconIsOwn(string id, bool _isOwn, bool _canFlash = true)
	{
		// Ids that do not start with "a" are silently ignored. A sprite name with no config entry
		// yields null, which the overload below also ignores.
		if (id.StartsWith("a"))
		{
			SetUserIconIsOwn(configService.GetUserIconBySpriteName(id), _isOwn, _canFlash);
		}
	}

	public void SetUserIconIsOwn(UserIcon userIcon, bool _isOwn, bool _canFlash = true)
	{
		if (userIcon != null)
		{
			UserIconDataService.SetUserIconIsOwn(userIcon.UniqueId, _isOwn, _canFlash);
			// dataList must already exist here, so InitService or GetUserIconList has to be called
			// before this runs.
			dataList.OwnItem(userIcon, _isOwn);
		}
	}

	public bool GetUserIconIsOwn(string id)
	{
		if (!id.StartsWith("a"))
		{
			return false;
		}
		// A default icon reports owned even when no stored flag exists. For example, an id in
		// GetMorenUserIconList returns true before storage is read.
		if (GetMorenUserIconList().Contains(id))
		{
			return true;
		}
		return UserIconDataService.GetUserIconIsOwn(id);
	}

	public bool GetUserIconisNew(string id)
	{
		if (!id.StartsWith("a"))
		{
			return false;
		}
		if (GetMorenUserIconList().Contains(id))
		{
			return false;
		}
		return UserIconDataService.GetUserIconisNew(id);
	}

	public void SetUserIconisNew(string id, bool value, bool _canFlash = true)
	{
		if (id.StartsWith("a") && !GetMorenUserIconList().Contains(id))
		{
			UserIconDataService.SetUserIconisNew(id, value, _canFlash);
		}
	}

	public bool GetAllUserIconHaveNew()
	{
		// The need-buy list is fetched from config on every iteration. The method returns true at
		// the first new icon and false for an empty list.
		for (int i = 0; i < GetNeedBuyUserIconList().Count; i++)
		{
			string iconId = GetNeedBuyUserIconList()[i];
			if (JinxServiceFactory.SharedJinxServiceFactory().GetUserIconDataService().GetUserIconisNew(iconId))
			{
				return true;
			}
		}
		return false;
	}

	public void SetAllUserIconNotNew()
	{
		for (int i = 0; i < GetNeedBuyUserIconList().Count; i++)
		{
			string iconId = GetNeedBuyUserIconList()[i];
			// Only icons currently flagged new are rewritten, so unflagged ids create no stored
			// entries.
			if (JinxServiceFactory.SharedJinxServiceFactory().GetUserIconDataService().GetUserIconisNew(iconId))
			{
				JinxServiceFactory.SharedJinxServiceFactory().GetUserIconDataService().SetUserIconisNew(iconId, value: false);
			}
		}
	}

	public void aQiangJia()
	{
		IList<UserIcon> allUserIconList = GetAllUserIconList();
		for (int i = 0; i < allUserIconList.Count; i++)
		{
			// Grants ownership only for icons whose unlock type is Event or Dark, and each grant
			// is persisted with _canFlash left true.
			if (allUserIconList[i].UnlockConfig.UnlockType == ItemUnlockType.Event || allUserIconList[i].UnlockConfig.UnlockType == ItemUnlockType.Dark)
			{
				SetUserIconIsOwn(allUserIconList[i], _isOwn: true);
			}
		}
	}

	public void manHanQuanxi()
	{
		IList<UserIcon> allUserIconList = GetAllUserIconList();
		for (int i = 0; i < allUserIconList.Count; i++)
		{
			SetUserIconIsOwn(allUserIconList[i], _isOwn: true);
		}
	}

	public UserIconDataList GetUserIconList()
	{
		// Builds the list lazily so callers that skip InitService still get data.
		if (dataList == null)
		{
			InitUserIconDataList();
		}
		return dataList;
	}

	public List<string> GetMorenUserIconList()
	{
		return configService.GetMorenUserIconList();
	}

	public List<string> GetNeedBuyUserIconList()
	{
		return configService.GetNeedBuyUserIconList();
	}

	public UserIcon GetUserIconBySpriteName(string SprName, bool emptyReturnDefault = true)
	{
		UserIcon userIconBySpriteName = configService.GetUserIconBySpriteName(SprName);
		// With emptyReturnDefault false, an unknown sprite name yields null instead of the first
		// default icon.
		if (emptyReturnDefault && userIconBySpriteName == null)
		{
			userIconBySpriteName = GetMoRenICONData();
		}
		return userIconBySpriteName;
	}

	public List<UserIcon> GetAllUserIconList()
	{
		return configService.GetAllUserIconList();
	}

	public string GetMoRenICON(int index = 0)
	{
		return GetMoRenICONData(index).IconName;
	}

	public UserIcon GetMoRenICONData(int index = 0)
	{
		return GetUserIconList()[index];
	}

	public static void RegisterCurEquipedUserIconIdEvent(BindablePropertyValueChangeDelegate<string>.CallBack callBack, int invokeTimes = -1, bool invokeOnAdded = true)
	{
		CurEquipedUserIconId.AddEvent(callBack, invokeTimes, invokeOnAdded);
	}

	public static void UnregisterCurEquipedUserIconIdEvent(BindablePropertyValueChangeDelegate<string>.CallBack callBack)
	{
		CurEquipedUserIconId.RemoveEvent(callBack);
	}

	public void InitCurEquipedUserIconIdBindData()
	{
		// The flag is set before parsing, so a failed parse is not retried by this instance. The
		// property itself is static and shared.
		if (isInitCurEquipedUserIconIdBindData)
		{
			return;
		}
		isInitCurEquipedUserIconIdBindData = true;
		string jinxUserInfo = JinxServiceFactory.SharedJinxServiceFactory().GetJinxUserInfoService().GetJinxUserInfo();
		if (!string.IsNullOrEmpty(jinxUserInfo))
		{
			try
			{
				JsonData data = LitJson.JsonMapper.ToObject(jinxUserInfo);
				string iconId = "";
				if (data?["picString"] != null)
				{
					iconId = data["picString"].ToString();
				}
				// Keeps ids starting with "a" or exactly "touxiang_moren". For example, "" or "b7"
				// falls back to the name of the first icon in dataList.
				if (string.IsNullOrEmpty(iconId) || (!iconId.StartsWith("a") && !"touxiang_moren".Equals(iconId)))
				{
					iconId = GetMoRenICON();
				}
				CurEquipedUserIconId.Value = iconId;
			}
			catch (Exception ex)
			{
				// Parse errors are only logged, so the equipped id keeps its previous value.
				Debug.Log("ex===" + ex);
			}
		}
	}

	public void SetCurEquipedUserIconId(string userIconId)
	{
		// No prefix or existence check is applied here, unlike the seeding path above.
		CurEquipedUserIconId.Value = userIconId;
	}
}

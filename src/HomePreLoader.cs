/*
 * Queues prefab paths for the home scene and moves the loading bar while they load. InitePrefaInfo
 * resets the loaded counter. It then queues the special stance objects, the default character's
 * two frameworks and the event pool rules. Of these three, only the event rules add to
 * AllPrefabJiaZaiCount. AddCountCallBackShow turns the loaded-to-counted ratio into the bar value.
 * StartPreloadAfterAsset fills the bar, activates the Momo children and posts
 * INGAME_GAME_INIT_COMPLETE.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class HomePreLoader : ObjectPoolPreload
{
	/// <summary>
	/// Loaded-prefab counter used as the numerator of the loading bar; InitePrefaInfo resets it to
	/// zero.
	/// </summary>
	private int LeiJiJiaZaiCount;

	/// <summary>
	/// Denominator of the loading bar. InitePrefaInfo does not reset it; it only grows as the Add
	/// methods that count their entries run.
	/// </summary>
	protected int AllPrefabJiaZaiCount;

	protected override void InitePrefaInfo()
	{
		FlurryStatisticsGame.FlurryNewbieLogin(4);
		LeiJiJiaZaiCount = 0;
		AddZiTaiSpecialPrefaInfob();
		AddCharacter();
		AddHuoDongPrefaInfob();
	}

	private void AddCharacter()
	{
		// The UI framework and the in-scene framework of the default character are each queued
		// once, for example CharacterFramework7_UI and CharacterFramework7 for ID 7.
		int defaultCharacterID = JinxServiceFactory.SharedJinxServiceFactory().GetJinxPlayerService().GetDefaultCharacterID();
		AddPrePrefabInfo("CharacterFramework" + defaultCharacterID + "_UI", 1);
		AddPrePrefabInfo("CharacterFramework" + defaultCharacterID, 1);
	}


	private void AddWeapnListPreLoadInfo()
	{
		List<ZuoLuoData> zuoLuoDatas = JinxServiceFactory.SharedJinxServiceFactory().GetZuoLuoDataService().GetZuoLuoDatas();
		// A null or empty list queues nothing and leaves the total unchanged.
		if (zuoLuoDatas != null)
		{
			int count = zuoLuoDatas.Count;
			if (count > 0)
			{
				AllPrefabJiaZaiCount += count;
				for (int i = 0; i < count; i++)
				{
					AddPrePrefabInfo(zuoLuoDatas[i].PartPrefabPath);
				}
			}
		}
	}

	private void AddEquipUIListPreLoadInfo()
	{
		List<IPartData> zBPartDatasByPartType;
		// Walks every ZBPartType value so each part type's list is queued; null lists are skipped.
		foreach (ZBPartType value in Enum.GetValues(typeof(ZBPartType)))
		{
			zBPartDatasByPartType = JinxServiceFactory.SharedJinxServiceFactory().GetShanZhiDataService().GetZBPartDatasByPartType(value);
			if (zBPartDatasByPartType != null)
			{
				int count = zBPartDatasByPartType.Count;
				if (count > 0)
				{
					AllPrefabJiaZaiCount += count;
					for (int i = 0; i < count; i++)
					{
						AddPrePrefabInfo(zBPartDatasByPartType[i].PartPrefabPath);
					}
				}
			}
		}
	}


	private void AddHuoDongPrefaInfob()
	{
		// Each key is a prefab path and its value goes in as the second argument. The normal rules
		// are always queued, and the event rules only while the event is active and not really
		// ended. For example, 3 normal entries plus 2 event entries raise the total by 5.
		Dictionary<string, int> dictionary = JinxServiceFactory.SharedJinxServiceFactory().GetHuoDongService().PoolItemRules(false);
		AllPrefabJiaZaiCount += dictionary.Count;
		foreach (KeyValuePair<string, int> poolRule in dictionary)
		{
			AddPrePrefabInfo(poolRule.Key, poolRule.Value);
		}
		if (JinxServiceFactory.SharedJinxServiceFactory().GetHuoDongService().IsActiveEvent(true) && !JinxServiceFactory.SharedJinxServiceFactory().GetHuoDongService().IsRealEnd(true))
		{
			dictionary = JinxServiceFactory.SharedJinxServiceFactory().GetHuoDongService().PoolItemRules(true);
			AllPrefabJiaZaiCount += dictionary.Count;
			foreach (KeyValuePair<string, int> poolRule in dictionary)
			{
				AddPrePrefabInfo(poolRule.Key, poolRule.Value);
			}
		}
	}
	

	private void AddUserIconPrefabInfo()
	{
		List<UserIcon> allUserIconList = JinxServiceFactory.SharedJinxServiceFactory().GetUserIconDataService().GetAllUserIconList();
		if (allUserIconList != null)
		{
			int count = allUserIconList.Count;
			if (count > 0)
			{
				AllPrefabJiaZaiCount += count;
				for (int i = 0; i < count; i++)
				{
					AddPrePrefabInfo(allUserIconList[i].PrePath);
				}
			}
		}
		AllPrefabJiaZaiCount += 2;
		AddPrePrefabInfo("UserIcon/WatchDog");
	}
	

	private void AddZiTaiSpecialPrefaInfob()
	{
		// Every config in every list of the map is queued, but none of them is added to
		// AllPrefabJiaZaiCount.
		foreach (List<ZiTaiSpecialObjConfig> value in JinxServiceFactory.SharedJinxServiceFactory().GetShanZhiDataService().GetZiTaiSpecialObjConfigs()
			         .Values)
		{
			for (int i = 0; i < value.Count; i++)
			{
				AddPrePrefabInfo(value[i].PrefabName);
			}
		}
	}

	private void AddZiTaiQianZhiDongHua()
	{
		try
		{
			ShanZhiManager shanZhiDataService = JinxServiceFactory.SharedJinxServiceFactory().GetShanZhiDataService();
			foreach (ShanZhiZiTaiConfig value in shanZhiDataService.GetShanZhiZiTaiConfigs().Values)
			{
				// A path of "0" marks a stance with no lead-in animator; such entries are neither
				// queued nor counted.
				if (value.QianZhiAnimatorPath != "0")
				{
					AddPrePrefabInfo(value.QianZhiAnimatorPath);
					AllPrefabJiaZaiCount++;
				}
			}
		}
		catch (Exception ex)
		{
			// An exception ends the loop, but entries already queued stay queued and counted; the
			// error is only logged.
			Debug.LogError("error===" + ex.Message);
		}
	}
	
	protected override IEnumerator StartPreloadBefroAsset()
	{
		FlurryStatisticsGame.FlurryNewbieLogin(6);
		// The shared HTTP client is obtained for its side effect and the result is discarded. The
		// coroutine then waits for the end of the frame.
		JinxHttpClien.SharedJinxHttpClien();
		yield return new WaitForEndOfFrame();
	}

	protected override IEnumerator StartPreloadAfterAsset()
	{
		FlurryStatisticsGame.FlurryNewbieLogin(12);
		// Forces the bar to full whatever the loaded ratio was.
		SwitchSceneLoadingCover.switchSceneLoadingCover.SetLoadingValue(1f);
		JinxModeCompounder.sharedModeCompounder().InitData();
		// Waits one frame after InitData before touching scene objects.
		yield return null;
		// GameObject.Find only returns active objects, so an active object named Momo must exist
		// or momo is null.
		GameObject momo = GameObject.Find("Momo");
		for (int i = 0; i < momo.transform.childCount; i++)
		{
			momo.transform.GetChild(i).gameObject.SetActive(true);
		}
		// Posted last, after every child of Momo has been activated.
		NotificationCenter.DefaultCenter.PostNotification(this, NotificationConstant.INGAME_GAME_INIT_COMPLETE);
	}

	protected override void AddCountCallBackShow()
	{
		LeiJiJiaZaiCount++;
		// For example, 3 loaded out of 12 counted sets the bar to 0.25.
		SwitchSceneLoadingCover.switchSceneLoadingCover.SetLoadingValue((float)LeiJiJiaZaiCount * 1f / (float)AllPrefabJiaZaiCount);
	}

	protected override IEnumerator UnloadUnusedAssets()
	{
		FlurryStatisticsGame.FlurryNewbieLogin(5);
		// Reports step 5, then returns the base enumerator unchanged.
		return base.UnloadUnusedAssets();
	}
	
}

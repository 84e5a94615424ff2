/*
 * Singleton front for pooled objects. Loading goes through
 * ObjectPool.DefaultObjectPool.GetObjectFromPool and returning goes through returnObjectToPool,
 * with null objects ignored on return. LoadShanZhi and GetObjectFromPool make the same call, as do
 * RemoveShanZhi and returnObjectToPool. Initialisation adds an inactive child named sleepObj under
 * this object.
 */
using System;
using System.Threading.Tasks;
using UnityEngine;

public class ShanZhiObjectPool : BrireRel.MonoSingleton<ShanZhiObjectPool>
{
	private GameObject sleepObj;
	private bool isActive;

	protected override void OnInitService()
	{
		sleepObj = new GameObject("sleepObj");
		sleepObj.transform.SetParent(transform);
		sleepObj.SetActive(false);
	}

	public void ActivePool()
	{
		isActive = true;
	}

	public void Release()
	{
	}

	public async Task<GameObject> LoadShanZhi(string PartPrefabPath)
	{
		return await ObjectPool.DefaultObjectPool.GetObjectFromPool(PartPrefabPath);
	}

	public void RemoveShanZhi(GameObject obj)
	{
		if (obj == null)
		{
			return;
		}
		ObjectPool.DefaultObjectPool.returnObjectToPool(obj);
	}

	public async Task<GameObject> GetObjectFromPool(string PartPrefabPath)
	{
		return await ObjectPool.DefaultObjectPool.GetObjectFromPool(PartPrefabPath);
	}

	public void returnObjectToPool(GameObject obj)
	{
		if (obj == null)
		{
			return;
		}
		ObjectPool.DefaultObjectPool.returnObjectToPool(obj);
	}
}

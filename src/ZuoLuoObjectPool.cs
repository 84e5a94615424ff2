/*
 * Singleton front for pooled weapons. Loading goes through
 * ObjectPool.DefaultObjectPool.GetWeaponFromPool and returning goes through returnObjectToPool,
 * with null objects ignored on return. LoadWeapon and GetWeaponFromPool make the same call, as do
 * RemoveWeapon and returnObjectToPool. Initialisation adds an inactive child named sleepObj under
 * this object.
 */
using System;
using System.Threading.Tasks;
using UnityEngine;

public class ZuoLuoObjectPool : BrireRel.MonoSingleton<ZuoLuoObjectPool>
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

	public async Task<GameObject> LoadWeapon(string PartPrefabPath, bool isList = false, bool isShareMater = false)
	{
		// isList and isShareMater are passed through unchanged; what they change is decided inside
		// GetWeaponFromPool.
		return await ObjectPool.DefaultObjectPool.GetWeaponFromPool(PartPrefabPath, isList, isShareMater);
	}

	public void RemoveWeapon(GameObject obj)
	{
		if (obj == null)
		{
			return;
		}
		ObjectPool.DefaultObjectPool.returnObjectToPool(obj);
	}

	public async Task<GameObject> GetWeaponFromPool(string PartPrefabPath, bool isList = false, bool isShareMater = false)
	{
		return await ObjectPool.DefaultObjectPool.GetWeaponFromPool(PartPrefabPath, isList, isShareMater);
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

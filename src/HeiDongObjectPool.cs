/*
 * Forwards get and return requests for pooled GameObjects to ObjectPool.DefaultObjectPool through
 * a MonoSingleton. The get methods await the shared pool, and the return methods ignore null. On
 * service init it creates an inactive child named sleepObj under this object.
 */
using System.Threading.Tasks;
using BrireRel;
using UnityEngine;
using YooAsset;

public class HeiDongObjectPool : MonoSingleton<HeiDongObjectPool>
{
    protected override void OnInitService()
    {
        // Because this child is deactivated, anything parented under it is inactive in the
        // hierarchy.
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

    private GameObject sleepObj = null;

    private bool isActive = false;

    public void RemoveShanZhi(GameObject obj)
    {
        // A null object is dropped here instead of being passed on to the shared pool.
        if (obj == null) return;
        ObjectPool.DefaultObjectPool.returnObjectToPool(obj);
    }

    public async Task<GameObject> GetObjectFromPool(string PartPrefabPath)
    {
        // Every caller gets the same fixed trailing arguments: null, null, true, false.
        return await ObjectPool.DefaultObjectPool.GetObjectFromPool(PartPrefabPath, null, null, true, false);
    }

    public async Task<GameObject> GetWeaponFromPool(string PartPrefabPath, bool isList = false,
        bool isShareMater = false)
    {
        return await ObjectPool.DefaultObjectPool.GetWeaponFromPool(PartPrefabPath, isList, isShareMater, null, null, true);
    }

    public void returnObjectToPool(GameObject obj)
    {
        if (obj == null) return;
        ObjectPool.DefaultObjectPool.returnObjectToPool(obj);
    }
}

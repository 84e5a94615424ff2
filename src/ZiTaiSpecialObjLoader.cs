/*
 * Spawns pooled objects under child transforms of this object when a ShanZhiZiTaiConfig is
 * applied. Configs from the ShanZhi data service are turned once into ObjLoader lists keyed by id,
 * with each ParentPath resolved against this transform. OnChangeZiTaiCallback returns the objects
 * spawned by the last change to the pool. It then spawns each entry for the new id whose part
 * limit is met and tracks it in mCurLoadedObj for the next change.
 */
using UnityEngine;
using System.Collections;
using System.Linq;
using BrireRel;
using System.Collections.Generic;
public class ZiTaiSpecialObjConfig {
	public string PrefabName;
	public string ParentPath;
	public bool IsLimitPart;
	public string[] LimitPartIds;
}

public class ZiTaiSpecialObjLoader : MonoBehaviour
{
	[System.Serializable]
	public class ObjLoader
	{
		public string PrefabName;
		public Transform Parent;
		public bool IsLimitPart;
		public string[] LimitPartId;
	}

	private bool isInit = false;
	private Dictionary<string, List<ObjLoader>> objLoaderCache;


	void Awake()
	{
		this.InitLoader();
	}

	private void InitLoader()
	{
		// OnChangeZiTaiCallback also calls this, so a callback that arrives before Awake still
		// finds the cache built, and the flag keeps it from being built twice.
		if (isInit)
		{
			return;
		}
		isInit = true;

		objLoaderCache = new Dictionary<string, List<ObjLoader>>();
		foreach (var item in JinxServiceFactory.SharedJinxServiceFactory().GetShanZhiDataService().GetZiTaiSpecialObjConfigs())
        {
			List<ObjLoader> loaderList;
			if (!objLoaderCache.TryGetValue(item.Key, out loaderList))
            {
				loaderList = new List<ObjLoader>();
				objLoaderCache.Add(item.Key, loaderList);
            }
            for (int k = 0; k < item.Value.Count; k++)
            {
				ObjLoader loader = new ObjLoader();
				loader.PrefabName = item.Value[k].PrefabName;
				loader.IsLimitPart = item.Value[k].IsLimitPart;
				// Transform.Find returns null for a missing path, and a spawned object is then
				// parented to the scene root.
				loader.Parent = this.transform.Find(item.Value[k].ParentPath);
				loader.LimitPartId = item.Value[k].LimitPartIds;
				loaderList.Add(loader);
			}
		}
	}

	private List<GameObject> mCurLoadedObj = new List<GameObject>();

	public void OnChangeZiTaiCallback(ShanZhiZiTaiConfig data,IList<IPartData> curPartList)
	{

        InitLoader();
        // Old objects are returned first, so a null or Pose_default config leaves nothing spawned.
        RemoveAllObj();

        if (data == null || data.ZiTaiId == "Pose_default")
        {
            return;
        }
        
        List<ObjLoader> loaderList;
        if (!objLoaderCache.TryGetValue(data.ZiTaiId, out loaderList))
        {
            return;
        }
		for (int i = 0; i < loaderList.Count; i++)
		{

            bool canLoadObj = false;
            // A limited entry loads only if at least one equipped part's UniqueId is in
            // LimitPartId; for example, LimitPartId {A,B} with parts {B,C} loads.
            if (loaderList[i].IsLimitPart)
            {
                //加载判定，检查已上装备列表中是否有该装备ID
                if (curPartList.Any((part) =>
                {
                    return System.Array.IndexOf(loaderList[i].LimitPartId, part.UniqueId) >= 0;
                })
                )
                {
                    canLoadObj = true;
                }
            }
            else
            {
                canLoadObj = true;
            }
            if (canLoadObj)
            {
                ObjectPool.DefaultObjectPool.GetObjectFromPoolMutplie
                (
                    loaderList[i].PrefabName,
                    delegate (GameObject gameobject, int index)
                    {
                        GameObject temp = gameobject;
                        if (temp == null)
                        {
                            return;
                        }
                        // The loader is found through the index the pool hands back, which is the
                        // i passed below.
                        temp.transform.parent = loaderList[index].Parent;
                        temp.transform.localPosition = Vector3.zero;
                        temp.transform.localEulerAngles = Vector3.zero;
                        temp.transform.localScale = Vector3.one;
                        temp.SetLayerEx(this.gameObject.layer, true);
                        mCurLoadedObj.Add(temp);
						TranGuDingWorldScale fy = temp.GetComponent<TranGuDingWorldScale>();
                        if(fy!=null)
						{
							fy.IniteStartWorldScale();

						}
                    },
                    i,
                    null,
                    null,
                    true,
                    false
                 );
            }
        }
    }

    /// <summary>
    /// The list is cleared after returning the objects, so a later call does not return them again.
    /// </summary>
    private void RemoveAllObj()
    {
        for(int i = 0; i < mCurLoadedObj.Count; i++)
        {
            ObjectPool.DefaultObjectPool.returnObjectToPool(mCurLoadedObj[i]);
        }
        mCurLoadedObj.Clear();
    }
}

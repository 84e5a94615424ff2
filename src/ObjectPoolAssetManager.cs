/*
 * Resolves prefab names to resource paths and loads them through ResourceManager, keeping loaded
 * originals in CurYuanShiZiYuan, keyed by resolved path, when caching is requested. A lookup goes
 * from name to GetLuJin, then to the cache check, then to ResourceManager.LoadPrefab, and returns
 * either the original or an Instantiate clone parked off-screen. InitObjectPool reads a JSON array
 * of prefab names and loads each one, reporting the count and each completion through the callback
 * fields that SetCallBack fills, so SetCallBack has to run first. IniteMustAsset, IniteGameAsset
 * and IniteHomeAsset only fire their callbacks, with zero, and return.
 */
using DG.Tweening;
using Newtonsoft.Json.Linq;
using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using BrireRel;
using System.Threading.Tasks;

public class ObjectPoolAssetManager : SingleTon<ObjectPoolAssetManager>
{
	//初始化回掉
	private Action IniteCallBack;
	//重载配置文件数量回掉
	private Action<int> ReloadConfigCallBack;

	public const string PrefabPathConfigFileName = "PrefabPath.json";
	public const string MustNeedPrefabPathConfigFileName = "MustPrefabPath.json";
	public const string GamePrefabPathConfigFileName = "GamePrefabPath.json";
	public const string ResourcePrefabPathConfigFileName = "ResourcePrefabPath.json";

	//指向Prefab的根路径
	private const string PrefTotalLuJin = "Prefab/";

	//缓存原始资源
	private Dictionary<string, GameObject> CurYuanShiZiYuan = new Dictionary<string, GameObject>();

	public override void OnInitService()
	{

	}

	/// <summary>
    /// 游戏最开始初始化必要资源的Key配置表
    /// </summary>
    public void IniteMustAsset(Action<int> reloadConfigCallBack = null, Action initeCallBack = null)
    {
		// Reports zero configs and then completion, synchronously and without loading anything;
		// IniteGameAsset and IniteHomeAsset behave the same way.
		reloadConfigCallBack?.Invoke(0);
        initeCallBack?.Invoke();
	}

	/// <summary>
	/// 加载GameScene的配置表
	/// </summary>
	/// <param name="reloadConfigCallBack"></param>
	/// <param name="initeCallBack"></param>
	public void IniteGameAsset(Action<int> reloadConfigCallBack, Action initeCallBack)
    {
        reloadConfigCallBack?.Invoke(0);
        initeCallBack?.Invoke();
    }

	/// <summary>
    /// 加载Home的配置表
    /// </summary>
    /// <param name="reloadConfigCallBack"></param>
    /// <param name="initeCallBack"></param>
    public void IniteHomeAsset(Action<int> reloadConfigCallBack = null, Action initeCallBack = null)
    {
        reloadConfigCallBack?.Invoke(0);
        initeCallBack?.Invoke();
    }

	/// <summary>
	/// Worked case: a file holding ["A","B"] calls ReloadConfigCallBack(2) first, then
	/// IniteCallBack once as each prefab finishes, so a listener can count completions up to the
	/// reported total. A null array reports 0 and loads nothing.
	/// </summary>
	private void InitObjectPool(string prefConfigLuJin, bool isNeedClone = false)
	{
		//在这里创建对应的对象池
		ResourceManager.LoadText("Assets/Src/TxtConfigs/" + prefConfigLuJin, (asset) =>
		{
			string[] objectNames = JArray.Parse(asset.text).ToObject<string[]>();
			if (objectNames != null)
			{
				ReloadConfigCallBack?.Invoke(objectNames.Length);
				for (int i = 0; i < objectNames.Length; i++)
				{
					// isNeedClone selects the path that also registers the prefab with
					// ObjectPool.DefaultObjectPool; the other path only caches it.
					if (isNeedClone)
					{
						IniteCloneAsset(objectNames[i], objectNames[i]);
					}
					else
					{
						IniteAsset(objectNames[i], objectNames[i]);
					}
				}
			}
			else
			{
				ReloadConfigCallBack?.Invoke(0);
			}
		});
	}

	/// <summary>
	/// Caches the prefab under name. Because TryAdd keeps the first entry, a name that is already
	/// cached keeps its earlier object, though IniteCallBack still fires.
	/// </summary>
	private void IniteAsset(string name, string LuJin)
	{
		ResourceManager.LoadPrefabAsset(LuJin, (gameobject) =>
		{
			TryAddYuanShiZiYuan(name, gameobject);
			IniteCallBack?.Invoke();
		});
	}

	/// <summary>
	/// 当prefab名称跟对象池添加的key不一致的时候用这个
	/// </summary>
	/// <param name="name"></param>
	/// <param name="LuJin"></param>
	private void IniteCloneAsset(string name, string LuJin)
	{
		ResourceManager.LoadPrefab(LuJin, (gameobject, _name) =>
		{
			// Both the cache and the pool are keyed by the _name that the load callback returns,
			// not by the path used to load.
			TryAddYuanShiZiYuan(_name, gameobject);
			ObjectPool.DefaultObjectPool.AddNewPool(_name, gameobject);
			IniteCallBack?.Invoke();
		}, null, name);
	}

	private void SetCallBack(Action<int> reloadConfigCallBack, Action initeCallBack)
	{
		// The load callbacks started by InitObjectPool read these fields, so replacing them
		// mid-load redirects the remaining notifications.
		IniteCallBack = initeCallBack;
		ReloadConfigCallBack = reloadConfigCallBack;
	}

	/// <summary>
	/// 加载预制件
	/// </summary>
	/// <param name="prefabName">预制件名称</param>
	/// <param name="CallBack">加载预制件</param>
	/// <param name="needCache">是否缓存</param>
	public async void IniteZiYuanLuJin(string prefabName, Action<GameObject> CallBack, bool needCache = false)
	{
		// A cache hit calls CallBack synchronously, before any await. A miss awaits LoadPrefab and
		// stores the result only when needCache is true. Being async void, the method cannot be
		// awaited and reports only through CallBack.
		string Key = GetLuJin(prefabName);
		if (TryGetYuanShiZiYuan(Key, out GameObject obj))
		{
			CallBack?.Invoke(obj);
		}
		else
		{
			obj = await ResourceManager.LoadPrefab(Key);
			if (needCache)
			{
				TryAddYuanShiZiYuan(Key, obj);
			}
			CallBack?.Invoke(obj);
		}
	}

	/// <summary>
	/// Same lookup as the callback overload. It returns the original prefab rather than a copy, so
	/// changes made to it carry into later Instantiate clones.
	/// </summary>
	public async Task<GameObject> IniteZiYuanLuJin(string prefabName, bool needCache = false)
	{
		string Key = GetLuJin(prefabName);
		if (TryGetYuanShiZiYuan(Key, out GameObject obj))
		{
			return obj;
		}
		else
		{
			obj = await ResourceManager.LoadPrefab(Key);
			if (needCache)
			{
				TryAddYuanShiZiYuan(Key, obj);
			}
			return obj;
		}
	}

	/// <summary>
	/// Passes extra through unchanged to CallBack, so callers can supply context without a closure.
	/// </summary>
	public async void IniteZiYuanLuJin<T>(string prefabName, T extra, Action<GameObject, T> CallBack, bool needCache)
	{
		string Key = GetLuJin(prefabName);
		if (TryGetYuanShiZiYuan(Key, out GameObject obj))
		{
			CallBack?.Invoke(obj, extra);
		}
		else
		{
			obj = await ResourceManager.LoadPrefab(Key);
			if (needCache)
			{
				TryAddYuanShiZiYuan(Key, obj);
			}
			CallBack?.Invoke(obj, extra);
		}
	}

	/// <summary>
	/// 加载 实例化资源
	/// </summary>
	/// <param name="prefabName"></param>
	/// <param name="parent">存储容器</param>
	/// <returns></returns>
	public async Task<GameObject> InstantiateZiYuanLuJin(string prefabName, Transform parent, bool needCache)
	{
		// Setting transform.parent keeps the world position, so local position, rotation and scale
		// are reset afterwards, replacing the off-screen position set by the inner overload. With
		// a null parent the clone stays at (-9999, -9999, -9999).
		GameObject obj = await InstantiateZiYuanLuJin(prefabName, needCache);
		if (parent != null)
		{
			obj.transform.parent = parent;
			obj.transform.localPosition = Vector3.zero;
			obj.transform.localEulerAngles = Vector3.zero;
			obj.transform.localScale = Vector3.one;
		}
		return obj;
	}

	/// <summary>
	/// 加载实例化资源
	/// </summary>
	/// <param name="prefabName"></param>
	/// <returns></returns>
	public async Task<GameObject> InstantiateZiYuanLuJin(string prefabName, bool needCache)
	{
		// Both branches return a new clone; the cached or freshly loaded original is never handed
		// out here.
		string Key = GetLuJin(prefabName);
		if (!TryGetYuanShiZiYuan(Key, out var obj))
		{
			obj = await ResourceManager.LoadPrefab(Key);
			if (needCache)
			{
				TryAddYuanShiZiYuan(Key, obj);
			}
			GameObject gameObject = GameObject.Instantiate(obj);
			//预加载UI的话，不要直接就实例化一个GameObject，直接设置一下坐标不做显.
			gameObject.transform.localPosition = new Vector3(-9999, -9999, -9999);
			return gameObject;
		}
		else
		{
			GameObject gameObject = GameObject.Instantiate(obj);
			//预加载UI的话，不要直接就实例化一个GameObject，直接设置一下坐标不做显.
			gameObject.transform.localPosition = new Vector3(-9999, -9999, -9999);
			return gameObject;
		}
	}

	public void ClearDicYuanShiZiYuan()
	{
	}

	//尝试获取原始资源
	private bool TryGetYuanShiZiYuan(string key, out GameObject obj)
	{
		//获取名称跟路径
		if (System.IO.Path.HasExtension(key))
		{
			StringTool.RemoveExtension(key);
		}
		// Unity's overloaded null check also treats destroyed objects as null, so a destroyed
		// cached prefab is dropped and the caller falls back to loading it again.
		if (CurYuanShiZiYuan.TryGetValue(key, out obj))
		{
			if (obj != null)
			{
				return true;
			}
			else
			{
				//如果是空的，则移除
				Debug.LogError("Remove Key===" + key);
				CurYuanShiZiYuan.Remove(key);
				return false;
			}
		}
		return false;
	}

	/// <summary>
	/// 尝试添加原始资源
	/// </summary>
	/// <param name="key"></param>
	/// <param name="obj"></param>
	/// <returns></returns>
	private bool TryAddYuanShiZiYuan(string key, GameObject obj)
	{
		if (System.IO.Path.HasExtension(key))
		{
			StringTool.RemoveExtension(key);
		}
		// Dictionary.TryAdd returns false and leaves the existing entry in place when the key is
		// already present.
		return CurYuanShiZiYuan.TryAdd(key, obj);
	}

	public static string GetLuJin(string objectName)
	{
		return GetObjectPath(objectName);
	}

	/// <summary>
	/// Checks run in order and the first matching prefix wins. For example, "CharacterOrigin_1"
	/// gives "PrimitiveObjects/InGameCharacters/CharacterOrigin_1", and "Box" falls through to
	/// "PrimitiveObjects/Box".
	/// </summary>
	public static string GetObjectPath(string objectName)
	{
		if (objectName.StartsWith("CharacterOrigin"))
		{
			return $"PrimitiveObjects/InGameCharacters/{objectName}";
		}
		else if (objectName.StartsWith("CharacterFramework"))
		{
			return $"PrimitiveObjects/InGameCharacters/CharacterMod/{objectName}";
		}
		else if (objectName.StartsWith("LM_") || objectName.StartsWith("IO_"))
		{
			// GetIsCreateRealRoad is read on every call, so "LM_A" resolves to
			// "PrimitiveObjects/RealRoad/LM_A" or to "PrimitiveObjects/LM_A_0" depending on its
			// current value, and cache entries follow the resolved path.
			if (JinxServiceFactory.SharedJinxServiceFactory().GetIsCreateRealRoad())
			{
				return $"PrimitiveObjects/RealRoad/{objectName}";
			}
			else
			{
				return $"PrimitiveObjects/{objectName}_0";
			}
		}
		else if (objectName.StartsWith("LVL_"))
		{
			if (JinxServiceFactory.SharedJinxServiceFactory().GetIsCreateRealRoad())
			{
				// With real roads every LVL_ name maps to the single path LVL/LVL_Empty, so they
				// all share one cache key.
				return $"LVL/LVL_Empty";
			}
			else
			{
				return $"LVL/{objectName}";
			}
		}
		else if (objectName.StartsWith("Weapon/W") || objectName.StartsWith("Weapon/w"))
		{
			return $"{objectName}";
		}
		else if (objectName.StartsWith("c00_"))
		{
			return $"PrimitiveObjects/InGameCharacters/CharacterMod/{objectName}";
		}
		else if (objectName.StartsWith("ZiTai"))
		{
			return $"CharacterPose/ZiTaiSpecialObj/{objectName}";
		}
		else if (objectName.StartsWith("CharacterPose/"))
		{
			return $"{objectName}";
		}
		else if (objectName.StartsWith("UI/"))
		{
            return objectName;
        }
		else
		{
			return $"PrimitiveObjects/{objectName}";
		}
	}

	/// <summary>
	/// 获取装饰物的名称
	/// </summary>
	/// <param name="_name"></param>
	/// <returns></returns>
	public string GetDecorateName(string _name)
	{
		// Collapses variant names to a base name by prefix, and returns an unmatched name as
		// given. For example, "E_N_TD_03" gives "BaseE_N_TD" and "Enemy2A" gives "Enemy", while
		// "Enemy4A" is returned unchanged.
		string name = _name;
		if (name.StartsWith("Enemy0") || name.StartsWith("Enemy1") || name.StartsWith("Enemy2") || name.StartsWith("Enemy3"))
		{
			name = "Enemy";
		}
		else if (name.StartsWith("E_F_F"))
		{
			name = "BaseE_F_F";
		}
		else if (name.StartsWith("E_F_N"))
		{
			name = "BaseE_F_N";
		}
		else if (name.StartsWith("E_N_F"))
		{
			name = "BaseE_N_F";
		}
		else if (name.StartsWith("E_N_G"))
		{
			name = "BaseE_N_G";
		}
		else if (name.StartsWith("E_N_N"))
		{
			name = "BaseE_N_N";
		}
		else if (name.StartsWith("E_N_TC"))
		{
			name = "BaseE_N_TC";
		}
		else if (name.StartsWith("E_N_TD"))
		{
			name = "BaseE_N_TD";
		}
		else if (name.StartsWith("E_N_TR"))
		{
			name = "BaseE_N_TR";
		}
		else if (name.StartsWith("E_N_H"))
		{
			name = "BaseE_N_H";
		}
		else if (name.StartsWith("E_N_C"))
		{
			name = "BaseE_N_C";
		}
		else if (name.StartsWith("E_N_S"))
		{
			name = "BaseE_N_S";
		}
		return name;
	}
}

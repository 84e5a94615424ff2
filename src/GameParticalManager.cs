/*
 * Shows particles taken from the default object pool and tracks them by prefab path. The
 * dictionary holds one instance per path: a new instance for a path returns the previous one to
 * the pool, and HidePartical returns and forgets it.
 */
using System.Collections.Generic;
using UnityEngine;

//粒子初始化所需数据:
public class ParticalInstallData
{
    public string PrefabPath;//粒子的路径:
    public Transform Parent;//粒子挂接的父节点
    public Vector3 LocalScale;//局部坐标缩放
    public Vector3 LocalPos;//局部坐标位置
    public Vector3 LocalEulerAngles;//局部坐标欧拉角
}

//粒子管理的基类
public class GameParticalManager:MonoBehaviour
{
    //当前已经存在的粒子集合
    private Dictionary<string, GameObject> DicPartical=new Dictionary<string, GameObject>();

    /// <summary>
    /// 显示粒子
    /// </summary>
    /// <param name="ParticalData"></param>
    public void ShowPartical(ParticalInstallData ParticalData,System.Action<GameObject> CallBack)
    {
        //调用粒子池,获取一个粒子出来
        ObjectPool.DefaultObjectPool.GetObjectFromPool(ParticalData.PrefabPath, (GameObject gobj) => {
            var TestPool = gobj;
            //如果字典已经存在,进行替换,否则进行新增:
            if (DicPartical.TryGetValue(ParticalData.PrefabPath, out GameObject Test))
            {
                ObjectPool.DefaultObjectPool.returnObjectToPool(Test);
                DicPartical[ParticalData.PrefabPath] = TestPool;
            }
            else
            {
                DicPartical.Add(ParticalData.PrefabPath, TestPool);
            }
            // The parent is set first, so the local scale, position and angles that follow are
            // relative to the new parent.
            TestPool.transform.parent = ParticalData.Parent;
            TestPool.transform.localScale = ParticalData.LocalScale;
            TestPool.transform.localPosition = ParticalData.LocalPos;
            TestPool.transform.localEulerAngles = ParticalData.LocalEulerAngles;
            if(CallBack != null)
            {
                CallBack(TestPool);
            }
        }, null);
     }

    /// <summary>
    /// 隐藏粒子
    /// </summary>
    /// <param name="PrefabPath"></param>
    public void HidePartical(string PrefabPath)
    {
        // A path that was never shown, or is already hidden, is ignored.
        if(DicPartical.TryGetValue(PrefabPath,out GameObject gobj))
        {
            ObjectPool.DefaultObjectPool.returnObjectToPool(gobj);
            DicPartical.Remove(PrefabPath);
        }
    }
}

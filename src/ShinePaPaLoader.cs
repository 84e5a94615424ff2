/*
 * Loads the prefab child at most once: the first call starts the load and caches its task, and
 * every later call, even one made while loading, gets that same task.
 */
using System.Threading.Tasks;
using UnityEngine;

/// <summary>
/// 结算页背景光线的父物体：第一次要用时从预制体加载挂到自己下面，之后都返回同一个
/// </summary>
public class ShinePaPaLoader : MonoBehaviour
{
    [SerializeField] private string shinePaPaPath;

    private Task<GameObject> mLoadTask;

    public Task<GameObject> GetShinePaPa()
    {
        if (mLoadTask == null)
        {
            mLoadTask = transform.AddChildEx(shinePaPaPath);
        }
        return mLoadTask;
    }
}

/*
 * Pooled counter effect: the static entry fetches the prefab through a pool callback, adds it
 * under the parent and sets the label to the amount. OnFinishDongHua hands that amount to the
 * caller's callback and returns the object to the pool.
 */
using System;
using UnityEngine;
using BrireRel;

public class WuSuoPuShouJiEffect : MonoBehaviour
{
    [SerializeField]
    private UILabel labDuiHuanBiCount;

    private WuSuoPuDataManager dataManager { get { return JinxServiceFactory.SharedJinxServiceFactory().GetWuSuoPuDataManager(); } }

    private Action<int> mOnFinishDongHua;
    private int curAddCount;

    public static void ShowShouJiEffect(Transform parent, int totalDuiHuanBi, Action<int> onFinishDongHua)
    {
        ObjectPool.DefaultObjectPool.GetObjectFromPool("BigEvent/WuSuoPu/WuSuoPuFeiCao", gobj =>
        {
            parent.AddChildEx<WuSuoPuShouJiEffect>(gobj, true).ShowShouJiEffect(totalDuiHuanBi, onFinishDongHua);
        });
    }

    private void ShowShouJiEffect(int totalDuiHuanBi, Action<int> onFinishDongHua)
    {
        mOnFinishDongHua = onFinishDongHua;
        curAddCount = totalDuiHuanBi;
        // Turned off then on so the object is re-enabled even when it was already active.
        gameObject.SetActive(false);
        labDuiHuanBiCount.SetTextEx(totalDuiHuanBi);
        gameObject.SetActive(true);
    }

    public void OnFinishDongHua()
    {
        mOnFinishDongHua?.Invoke(curAddCount);
        ObjectPool.DefaultObjectPool.returnObjectToPool(gameObject);
    }
}

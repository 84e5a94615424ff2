/*
 * Plays a pooled reward animation. The static ShowMaiYuEffect takes the prefab from ObjectPool,
 * parents it, resets its transform and then configures the instance. When OnFinishDongHua runs, it
 * passes the computed total to the stored callback and returns the object to the pool, so
 * mOnFinishDongHua and curAddCount carry state between the two calls.
 */
using System;
using BrireRel;
using UnityEngine;

public class XunBaoMaiYuEffect : MonoBehaviour
{
    [SerializeField]
    private GameObject gobjPa;
    [SerializeField]
    private UILabel labDuiHuanBiCount;
    [SerializeField]
    private UILabel labShangYeValue;
    [SerializeField]
    private UILabel labShangYeValue2;
    [SerializeField]
    private GameObject gobjNormalCat;
    [SerializeField]
    private GameObject gobjTenCat;
    [SerializeField]
    private GameObject gobjNormalTag;
    [SerializeField]
    private GameObject gobjTenTag;

    private Action<long> mOnFinishDongHua;

    private long curAddCount;

    private XunBaoDataManager dataManager
    {
        get { return JinxServiceFactory.SharedJinxServiceFactory().GetXunBaoDataManager(); }
    }

    public static void ShowMaiYuEffect(Transform parent, long totalDuiHuanBi,float shangYeJiaCheng, bool isTenMode ,Action<long> onFinishDongHua)
    {

        // The pool hands over the object through a callback, and the lambda captures the arguments
        // so it can apply them once the object arrives.
        ObjectPool.DefaultObjectPool.GetObjectFromPool("BigEvent/XunBao/~~AiNiLuSheng-GetCoins", (GameObject gameobject)=>{
            var go = gameobject;
            go.transform.parent = parent;
            go.transform.localPosition = Vector3.zero;
            go.transform.localEulerAngles = Vector3.zero;
            go.transform.localScale = Vector3.one;
            go.GetComponent<XunBaoMaiYuEffect>().ShowMaiYuEffect(totalDuiHuanBi,shangYeJiaCheng,isTenMode,onFinishDongHua );
        });


    }

    private void ShowMaiYuEffect(long totalDuiHuanBi,float shangYeJiaCheng, bool isTenMode, Action<long> onFinishDongHua)
    {
        mOnFinishDongHua = onFinishDongHua;
        // In ten mode the multiplier is ignored and 10 is used instead. For example, 150 gives
        // 1500 in ten mode, and 150 with a multiplier of 1.5 gives 225. Convert.ToInt64 rounds the
        // float product to the nearest whole number.
        curAddCount = Convert.ToInt64(totalDuiHuanBi* (isTenMode ? 10f : shangYeJiaCheng));
        gobjPa.SetActive(false);
        labDuiHuanBiCount.SetTextEx(NumberUtil.GetUnitString(totalDuiHuanBi));
        
        // The label shows the real multiplier to two decimals even in ten mode, where the reward
        // uses 10 instead.
        SetLabShangYeValue("x" + floatTool.ToStringEX(shangYeJiaCheng,"F2"));
        SetIsTenMode(isTenMode);
        gobjPa.SetActive(true);
    }
    public void OnFinishDongHua()
    {
        // The callback gets curAddCount, the multiplied total, before the object is handed back to
        // the pool.
        mOnFinishDongHua?.Invoke(curAddCount);
        ObjectPool.DefaultObjectPool.returnObjectToPool(gameObject);
    }

    private void SetLabShangYeValue(string value)
    {
        labShangYeValue.SetTextEx(value);
        labShangYeValue2.SetTextEx(value);
    }
    private void SetIsTenMode(bool isTenMode)
    {
        gobjNormalCat.SetActive(!isTenMode);
        gobjTenCat.SetActive(isTenMode);
        gobjNormalTag.SetActive(!isTenMode);
        gobjTenTag.SetActive(isTenMode);
    }
}

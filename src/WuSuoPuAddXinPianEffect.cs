/*
 * Pooled popup effect that shows either a gained amount or an overflow marker. The static entry
 * points await the pooled prefab, attach it inactive under the given parent with a reset local
 * transform, then set its child objects and activate it. OnFinish returns it to the pool.
 */
using System.Threading.Tasks;
using UnityEngine;
using BrireRel;

public class WuSuoPuAddXinPianEffect : MonoBehaviour
{
    [SerializeField]
    private GameObject gobjAdd;

    [SerializeField]
    private UILabel labAdd;

    [SerializeField]
    private GameObject gobjMax;

    [SerializeField]
    private GameObject gobjTen;

    private const string PrefabName = "BigEvent/WuSuoPu/WuSuoPuAddXinPianEffect";
    
    /// <summary>
    /// Being async void, callers cannot await this or catch its errors; the effect appears only
    /// once the pool load completes.
    /// </summary>
    public async static void ShowAddXinPianEffect(Transform parent, int totalDuiHuanBi, bool isTenMode)
    {
        var effect =  await GetWuSuoPuAddXinPianEffect(parent);
        effect.ShowAddXinPianEffect(totalDuiHuanBi, isTenMode);
    }

    public async static void ShowAddXinPianOverflowEffect(Transform parent)
    {
        var effect = await GetWuSuoPuAddXinPianEffect(parent);
        effect.ShowAddXinPianOverflowEffect();
    }

    private async static Task<WuSuoPuAddXinPianEffect> GetWuSuoPuAddXinPianEffect(Transform parent)
    {
        var gobj = await ObjectPool.DefaultObjectPool.GetObjectFromPool(PrefabName);
        // Kept inactive while it is reparented and reset, so it appears only after a show method
        // has chosen the visible children.
        gobj.SetActive(false);
        gobj.transform.parent = parent;
        gobj.transform.localPosition = Vector3.zero;
        gobj.transform.localEulerAngles = Vector3.zero;
        gobj.transform.localScale = Vector3.one;
        return gobj.GetComponent<WuSuoPuAddXinPianEffect>();
    }

    void ShowAddXinPianEffect(int addCount, bool isTenMode)
    {
        // Positive counts get a leading plus, so 5 shows "+5"; zero shows "0" and negatives keep
        // their own minus sign.
        labAdd.SetTextEx(string.Format("{0}{1}", addCount > 0 ? "+" : "", addCount));
        gobjAdd.SetActive(true);
        gobjTen.SetActive(isTenMode);
        gobjMax.SetActive(false);
        gameObject.SetActive(true);
    }

    void ShowAddXinPianOverflowEffect()
    {
        gobjAdd.SetActive(false);
        gobjTen.SetActive(false);
        gobjMax.SetActive(true);
        gameObject.SetActive(true);
    }

    public void OnFinish()
    {
        ObjectPool.DefaultObjectPool.returnObjectToPool(gameObject);
    }
}

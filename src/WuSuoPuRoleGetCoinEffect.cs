/*
 * Pooled floating "+N" label shown when a coin is collected. The static method takes an object
 * from the pool, resets it under the parent and configures it, and OnFinish returns it to the
 * pool.
 */
using UnityEngine;
using BrireRel;

public class WuSuoPuRoleGetCoinEffect : MonoBehaviour
{
    [SerializeField]
    private GameObject gobjNormal;
    [SerializeField]
    private UILabel labNormal;
    [SerializeField]
    private GameObject gobjDouble;
    [SerializeField]
    private UILabel labDouble;

    public static void ShowAddXinPianEffect(Transform parent, WuSuoPuXinPianType xinPianType ,int addCountBase)
    {
        ObjectPool.DefaultObjectPool.GetObjectFromPool("BigEvent/WuSuoPu/WuSuoPuLittleCount", gameobjc =>
        {
            gameobjc.SetActive(false);
            var gobj = gameobjc;
            gobj.transform.parent = parent;
            gobj.transform.localPosition = Vector3.zero;
            gobj.transform.localEulerAngles = Vector3.zero;
            gobj.transform.localScale = Vector3.one;
            // The object is activated only inside ShowGetCoinEffect, after its labels are filled.
            gobj.GetComponent<WuSuoPuRoleGetCoinEffect>().ShowGetCoinEffect(xinPianType, addCountBase);
        });
    }

    void ShowGetCoinEffect(WuSuoPuXinPianType xinPianType, int addCountBase)
    {
        // Only the object for the matching type is shown, and any other type hides both.
        gobjNormal.SetActive(xinPianType == WuSuoPuXinPianType.Normal);
        gobjDouble.SetActive(xinPianType == WuSuoPuXinPianType.Double);
        // Both labels are filled whatever the type: addCountBase 5 gives "+5" on the normal label
        // and "+10" on the double label.
        labNormal.SetTextEx(string.Format("+{0}", addCountBase));
        labDouble.SetTextEx(string.Format("+{0}", addCountBase * 2));
        gameObject.SetActive(true);
    }

    public void OnFinish()
    {
        // Returns the object to the pool so the static method can reuse it.
        ObjectPool.DefaultObjectPool.returnObjectToPool(gameObject);
    }
}
